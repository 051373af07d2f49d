-- Permits: the data signing in needs, and a few applications for the dashboards.
-- Passwords are stored the way the pages compare them: Utility.GetEncryptedData (base64 of the UTF-8 text).
-- Safe to run again: reference rows with the same key are left as they are; the seeded accounts get their
-- password and a clean sign-in state back (not signed in, no failed attempts, not blocked) at each load.
--   admin@ministry.example       Admin@2024      administrator    -> Admin/Dashboard.aspx
--   officer@ministry.example     Officer@2024    employee, ALC    -> Admin/Employee/Dashboard.aspx
--   police@ministry.example      Police@2024     employee, Police -> Pcheck/SearchPermit.aspx
--   transporter@haulage.example  Transport@2024  transporter      -> Permit/Dashboard.aspx
--   lockout@haulage.example      Lockout@2024    transporter kept for trying the lockout

INSERT INTO emp_details (emp_details_id, emp_no, full_name, email_id, pwd, designation, status_code, department, workstation, mobile_number, emp_active, region_id, region_name, wbs_id, wbs_name, wb_id, wb_name) VALUES
 (1, 'ADM-001', 'Administrator', 'admin@ministry.example', 'QWRtaW5AMjAyNA==', 'Admin', 0, 'Administration', 'Head Office', '255700000001', 'Active', NULL, NULL, NULL, NULL, NULL, NULL),
 (2, 'EMP-002', 'Asha Officer', 'officer@ministry.example', 'T2ZmaWNlckAyMDI0', 'ALC', 1, 'Abnormal Loads', 'Head Office', '255700000002', 'Active', NULL, NULL, NULL, NULL, NULL, NULL),
 (3, 'EMP-003', 'Juma Police', 'police@ministry.example', 'UG9saWNlQDIwMjQ=', 'Police', 12, 'Traffic Police', 'Kimara', '255700000003', 'Active', 1, 'Dar es Salaam', 1, 'Kimara', 'WB01', 'Kimara Weighbridge')
 ON DUPLICATE KEY UPDATE pwd = VALUES(pwd), emp_active = 'Active', flag = 'false', c_time = NULL, log_att = NULL, log_time = NULL, log_status = NULL;

INSERT INTO transporter_reg (transporter_id, trans_comp_reg_no, transporter_name, transporter_type, contact_person, designation, address1, pobox, city, country, isd_code, contact_per_phone, mobile_number, contact_per_email, email_id, pwd, t_status, veh_reg_no) VALUES
 (1, 'TIN-100-200-300', 'Haulage Example Ltd', '1', 'Neema Transporter', 'Operations Manager', 'Plot 12, Port Road', 'P.O. Box 100', 'Dar es Salaam', 'Tanzania', '+255', '754000001', '754000001', 'transporter@haulage.example', 'transporter@haulage.example', 'VHJhbnNwb3J0QDIwMjQ=', 'Active', 'english'),
 (2, 'TIN-400-500-600', 'Lockout Haulage Ltd', '1', 'Baraka Lockout', 'Manager', 'Plot 7, Bandari Road', 'P.O. Box 200', 'Tanga', 'Tanzania', '+255', '754000002', '754000002', 'lockout@haulage.example', 'lockout@haulage.example', 'TG9ja291dEAyMDI0', 'Active', 'english')
 ON DUPLICATE KEY UPDATE pwd = VALUES(pwd), t_status = 'Active', flag = 'false', c_time = NULL, log_att = NULL, log_time = NULL, log_status = NULL;

-- Modules and the access rights the employee menu and pages read (MCode = module code).
INSERT IGNORE INTO modules (sno, code, name, module_status) VALUES
 (1, 'M01', 'Admin', 'Active'), (2, 'M02', 'Reports', 'Active'), (3, 'M03', 'Transactions', 'Active'), (4, 'M04', 'Flow', 'Active');
INSERT IGNORE INTO access_rights (sno, designation, mcode, screen_name, r_add, r_update, r_delete, r_view) VALUES
 (1, 'ALC', 'M03', 'Change Password', 'Y', 'Y', 'Y', 'Y'),
 (2, 'ALC', 'M03', 'Outbox', 'N', 'N', 'N', 'Y'),
 (3, 'ALC', 'M03', 'Archive', 'N', 'N', 'N', 'Y'),
 (4, 'ALC', 'M03', 'Resend Control No', 'N', 'N', 'N', 'Y'),
 (5, 'ALC', 'M01', 'Cargo', 'Y', 'Y', 'N', 'Y'),
 (6, 'ALC', 'M01', 'Category', 'Y', 'Y', 'N', 'Y'),
 (7, 'ALC', 'M02', 'Reports', 'N', 'N', 'N', 'Y'),
 (8, 'ALC', 'M04', 'Forward to ALE', 'Y', 'N', 'N', 'Y'),
 (9, 'Police', 'M03', 'Weighbridge Verification', 'Y', 'N', 'N', 'Y'),
 (10, 'Police', 'M03', 'Change Password', 'Y', 'Y', 'Y', 'Y');
-- The setup of the organisation on the ALC officer's menu: departments, designations, groups, users, assign user.
INSERT IGNORE INTO access_rights (sno, designation, mcode, screen_name, r_add, r_update, r_delete, r_view) VALUES
 (1700, 'ALC', 'M01', 'Department', 'Y', 'Y', 'Y', 'Y'), (1701, 'ALC', 'M01', 'Designation', 'Y', 'Y', 'Y', 'Y'), (1702, 'ALC', 'M01', 'Groups', 'Y', 'Y', 'Y', 'Y'),
 (1703, 'ALC', 'M01', 'Users', 'Y', 'Y', 'Y', 'Y'), (1704, 'ALC', 'M03', 'Assign User', 'Y', 'Y', 'Y', 'Y');

-- The setup screens of fees, days, heights, surcharges, weights, overloads, overhang, axles and vehicles on the ALC's menu;
-- axle groups for the axle configurations (numbers 1-3: the overload charges of the permit fee go by the group number).
INSERT IGNORE INTO access_rights (sno, designation, mcode, screen_name, r_add, r_update, r_delete, r_view) VALUES
 (1600, 'ALC', 'M01', 'Permit Fee', 'Y', 'Y', 'Y', 'Y'), (1601, 'ALC', 'M01', 'Permit Validity', 'Y', 'Y', 'Y', 'Y'),
 (1602, 'ALC', 'M01', 'TANESCO Height', 'Y', 'Y', 'Y', 'Y'), (1603, 'ALC', 'M01', 'Permit Surcharge', 'Y', 'Y', 'Y', 'Y'),
 (1604, 'ALC', 'M01', 'Invoice Validity', 'Y', 'Y', 'Y', 'Y'), (1605, 'ALC', 'M01', 'Cargo by Weight', 'Y', 'Y', 'Y', 'Y'),
 (1606, 'ALC', 'M01', 'Overload Fee for Axles', 'Y', 'Y', 'Y', 'Y'), (1607, 'ALC', 'M01', 'Overload Fee for GVM', 'Y', 'Y', 'Y', 'Y'),
 (1608, 'ALC', 'M01', 'Permitted Overhang', 'Y', 'Y', 'Y', 'Y'), (1609, 'ALC', 'M01', 'Axles Configuration', 'Y', 'Y', 'Y', 'Y'),
 (1610, 'ALC', 'M01', 'Escort Vehicle', 'Y', 'Y', 'Y', 'Y'), (1611, 'ALC', 'M01', 'Permit Vehicle', 'Y', 'Y', 'Y', 'Y');
INSERT IGNORE INTO axle_groups (sno, group_name, descr) VALUES (1, 'Single', 'single axle'), (2, 'Tandem', 'two axles'), (3, 'Tridem', 'three axles');

-- Designations of the work flow with their status codes (the desks applications move between).
INSERT IGNORE INTO designation (sno, desig, desig_name, status_codes) VALUES
 (1, 'ALC', 'Abnormal Load Clerk', 1), (2, 'ALE', 'Abnormal Load Engineer', 2), (3, 'ADS', 'Assistant Director', 3),
 (4, 'DSE', 'Director of Safety and Environment', 4), (5, 'DPS', 'Deputy Permanent Secretary', 5), (6, 'PS', 'Permanent Secretary', 6),
 (7, 'DM', 'Deputy Minister', 7), (8, 'Minister', 'Minister', 8), (11, 'SE', 'Senior Engineer', 11), (12, 'Police', 'Traffic Police', 12),
 (13, 'Weighbridge', 'Weighbridge Operator', 13);

-- The police officer's region, weighbridge station and weighbridge.
INSERT IGNORE INTO region (regionid, region_name, region_status) VALUES (1, 'Dar es Salaam', 'Active');
INSERT IGNORE INTO wbs (wbsid, wbs_name, region_id) VALUES (1, 'Kimara', 1);
INSERT IGNORE INTO weighbridge (wbid, wb_name, wbs_id) VALUES ('WB01', 'Kimara Weighbridge', 1);

-- Setup values.
INSERT IGNORE INTO permit_days (sno, valid_days) VALUES (1, 30);
INSERT IGNORE INTO invoice_days (sno, days) VALUES (1, 14);
INSERT IGNORE INTO permit_fee (permit_fee_sno, fee) VALUES (1, 150);
INSERT IGNORE INTO surcharge (sno, s_surcharge) VALUES (1, 10);
INSERT IGNORE INTO cargo_names (sno, cargo, clno) VALUES (1, 'Transformer', 1100), (2, 'Excavator', 1100), (3, 'Others', 1100);
INSERT IGNORE INTO permit_vehicle (vehicle_sno, vehicle_name, no_registrations) VALUES (1, 'Low Bed Trailer', 2), (2, 'Semi Trailer', 2);
INSERT IGNORE INTO dimensions_category_master (sno, width_from, width_to, length_from, length_to, permit_required, escort_veh_required, no_of_escor_veh, weight_ticket, letter_trafic_police, survey_route_report, advertisement) VALUES
 (1, 0, 3.5, 0, 25, 'yes', 'no', 0, 'yes', 'no', 'no', 'no'), (2, 3.51, 5, 0, 30, 'yes', 'yes', 1, 'yes', 'yes', 'no', 'no'), (3, 5.01, 10, 0, 40, 'yes', 'yes', 2, 'yes', 'yes', 'yes', 'yes');

-- Mail goes to the mail catcher on this machine (no credentials, no TLS). Text of flow 2: password recovery.
INSERT INTO smtp_settings (sno, smtp_address, smtp_port, from_address, smtp_uname, smtp_password, ssl_enable) VALUES
 (1, '127.0.0.1', '587', 'no-reply@permits.example', 'no-reply@permits.example', 'c210cA==', 'false')
 ON DUPLICATE KEY UPDATE smtp_address = VALUES(smtp_address), smtp_port = VALUES(smtp_port), from_address = VALUES(from_address), smtp_uname = VALUES(smtp_uname),
 smtp_password = VALUES(smtp_password), ssl_enable = VALUES(ssl_enable), history = NULL;
INSERT IGNORE INTO email_text (sno, flow_id, e_text) VALUES (1, '2', 'Dear user, you asked for your EPermit password.');

-- Swahili captions of the transporter screens.
INSERT IGNORE INTO language_menu (sno, dashboard, inbox, apermit, uapplications, vpdata, archive, templates, cpassword) VALUES
 (1, 'Dashibodi', 'Sanduku la Barua', 'Omba Kibali', 'Sasisha Maombi', 'Taarifa Binafsi', 'Kumbukumbu', 'Violezo', 'Badili Nenosiri');
INSERT IGNORE INTO language_dash (sno, dashboard, view, tapplications, inprocess, apayment, apermit, preceived) VALUES
 (1, 'Dashibodi', 'Tazama', 'Jumla ya Maombi', 'Yanashughulikiwa', 'Idhini ya Malipo', 'Malipo Yamepokelewa', 'Kibali Kimetolewa');
INSERT IGNORE INTO language_others (sno, welcome, logtime, logout, no_comment, police, tanesco) VALUES
 (1, 'Karibu', 'Muda wa Kuingia', 'Toka', 'Hakuna Maoni', 'Polisi', 'TANESCO');

-- Swahili captions of the registration, personal data, inbox and templates screens.
INSERT IGNORE INTO language_reg (sno, transporter_type, company_name, tin, contact_person, title, pobox, city, country, zip, address2, mobile, land, email_id, captcha, register, cancel, transporter, registration, home) VALUES
 (1000, 'Aina ya Msafirishaji', 'Jina la Kampuni', 'Namba ya Mlipakodi (TIN)', 'Mtu wa Mawasiliano', 'Cheo', 'Sanduku la Posta', 'Mji', 'Nchi', 'Msimbo wa Posta', 'Anwani',
  'Simu ya Mkononi', 'Simu ya Mezani', 'Barua Pepe', 'Andika herufi za picha', 'Jisajili', 'Ghairi', 'Msafirishaji', 'Usajili', 'Taarifa Binafsi');
INSERT IGNORE INTO language_inbox (sno, acolumn, appdate, appno, cname, inbox, rfrom, rto, status, view) VALUES
 (1000, 'Sasisha Maombi', 'Tarehe ya Ombi', 'Namba ya Ombi', 'Mzigo', 'Sanduku la Barua', 'Kutoka', 'Kwenda', 'Hali', 'Tazama');
INSERT IGNORE INTO language_templates (sno, templates) VALUES (1000, 'Violezo');

-- Three applications of the transporter: one on the ALC desk, one approved for payment, one with an issued
-- permit (number 1001: search "EAC-EP1001" on the police page); no_of_escor_veh holds the dimensions category number.
INSERT IGNORE INTO permit_apply (application_no, permit_app_no, transporter_id, posted_date, status, cargo_type, cargo_name, cargo_details, axle_configuration, total_length, total_width, total_height, total_weight, route_from, route_to, route_via, audit_date, no_of_escor_veh) VALUES
 (1, 'APP-0001', 1, NOW() - INTERVAL 1 DAY, 'Process', '1', 1, '40 t transformer', '1+2+3', 22.5, 4.2, 4.8, 68000, 'Dar es Salaam', 'Morogoro', 'Chalinze', NOW() - INTERVAL 1 DAY, 2),
 (2, 'APP-0002', 1, NOW() - INTERVAL 5 DAY, 'Approved for Payment', '2', 2, 'Excavator on low-bed', '1+2+3', 18.0, 3.4, 4.1, 52000, 'Dar es Salaam', 'Dodoma', 'Morogoro', NOW() - INTERVAL 2 DAY, 1),
 (3, 'APP-0003', 1, NOW() - INTERVAL 9 DAY, 'Issued Permit', '1', 1, '35 t transformer', '1+2+2', 20.0, 3.9, 4.6, 61000, 'Tanga', 'Arusha', 'Moshi', NOW() - INTERVAL 2 DAY, 2);
INSERT IGNORE INTO application_status (sno, application_no, status, status_id, comments_from) VALUES
 (1, 1, 'ALC', 1, 'Transporter'),
 (2, 2, 'Approved for Payment', 4, 'DSE'),
 (3, 3, 'Issued Permit', 4, 'DSE');
INSERT IGNORE INTO permit_vehicle_details (sno, permit_app_no, vehicle_sno, registration_no) VALUES
 (1, 'APP-0001', 1, 'T 101 AAA'), (2, 'APP-0002', 2, 'T 202 BBB'), (3, 'APP-0003', 1, 'T 303 CCC'), (4, 'APP-0003', 1, 'T 304 CCD');
INSERT IGNORE INTO permit_invoice (sno, permit_app_no, permit_fee, surcharge_fee, total_fee, submit_date, control_no, status) VALUES
 (1, 'APP-0002', 150.00, 25.00, 175.00, NOW() - INTERVAL 2 DAY, '991100000002', 'Pending'),
 (2, 'APP-0003', 140.00, 20.00, 160.00, NOW() - INTERVAL 7 DAY, '991100000003', 'Paid');
INSERT IGNORE INTO payment_table (payment_sno, application_no, payment_trans_no, receipt_no, payment_date, control_num, amount, pay_name, status) VALUES
 (1, 'APP-0003', 'TRX-0003', 'RCPT-0003', NOW() - INTERVAL 6 DAY, '991100000003', 160.00, 'Haulage Example Ltd', 'Passed');
INSERT IGNORE INTO permit_details (sno, permit_no, application_no, permit_date, invoice_no, transporter_name, authorized, status) VALUES
 (1, 1001, 'APP-0003', NOW() - INTERVAL 2 DAY, 2, 'Haulage Example Ltd', 'Director of Roads', 'Issued');

-- The ALC officer's rights on the setup screens of SMS, SMTP, e-mail and SMS texts, terms, notices and language, and on transporter activation.
INSERT IGNORE INTO access_rights (sno, designation, mcode, screen_name, r_add, r_update, r_delete, r_view) VALUES
 (1800, 'ALC', 'M01', 'SMS Settings', 'Y', 'Y', 'Y', 'Y'),
 (1801, 'ALC', 'M01', 'SMTP Settings', 'Y', 'Y', 'Y', 'Y'),
 (1802, 'ALC', 'M01', 'Email Text', 'Y', 'Y', 'Y', 'Y'),
 (1803, 'ALC', 'M01', 'SMS Text', 'Y', 'Y', 'Y', 'Y'),
 (1804, 'ALC', 'M01', 'Terms of Use', 'Y', 'Y', 'Y', 'Y'),
 (1805, 'ALC', 'M01', 'Notifications', 'Y', 'Y', 'Y', 'Y'),
 (1806, 'ALC', 'M01', 'Language', 'Y', 'Y', 'Y', 'Y'),
 (1807, 'ALC', 'M03', 'Transporter Activation', 'Y', 'Y', 'Y', 'Y');

-- The issued permit 1001 (APP-0003): the axle configuration of its vehicle type, its weight ticket, axles and surcharge,
-- and its vehicle's dimensions (laden, unladen, load), which the permit, archive and police check pages read.
INSERT IGNORE INTO axle_master (gvm_cal_sno, configuration_type, axel_configuration, no_axels, total_gvm) VALUES (1500, 1, '1+2+2', 3, 56000);
INSERT IGNORE INTO axle_details (sno, gvm_cal_sno, axel_no, axel_allowed_weight, gsno, groupname) VALUES
 (1500, 1500, 1, 8000, 1, 'Single'), (1501, 1500, 2, 24000, 2, 'Tandem'), (1502, 1500, 3, 24000, 2, 'Tandem');
INSERT IGNORE INTO weight_ticket_gvm (weight_ticket_sno, permit_app_no, axel_configuration, cargo_details, route_from, route_to, route_via, transporter_name, driver, gvm_actual_weight, gvm_allowed_weight, overload_gvm_weight, overload_gvm_fee, gvm_surcharge_amount, pfee, psurcharge, pdays, iedays) VALUES
 (1500, 'APP-0003', '1+2+2', '35 t transformer', 'Tanga', 'Arusha', 'Moshi', 'Haulage Example Ltd', 'Omari Driver', 61000, 56000, 5000, 20.00, 0, 1, 1, 1, 1);
INSERT IGNORE INTO weight_ticket_axel (sno, weight_ticket_sno, axel_no, axel_actual_weight, axel_allowed_weight, axle_space, overload_weight, adjusted_weight, fees, axel_surcharge_amount, surcharge_rate) VALUES
 (1500, 1500, '1', 9000, 8000, '0', 1000, 0, 0, 0, 10), (1501, 1500, '2', 26000, 24000, '3.2', 2000, 0, 0, 0, 10), (1502, 1500, '3', 26000, 24000, '6.4', 2000, 0, 0, 0, 10);
INSERT IGNORE INTO weight_ticket_surcharge (sno, weight_ticket_sno, surcharge, axel_gvm_surcharge, surcharge_type) VALUES (1500, 1500, 20.00, 2.00, 'GVM');
INSERT IGNORE INTO tinfo (sno, application_no, type, laden, unladen, `load`) VALUES
 (1500, 'APP-0003', 'Length', '20.00', '16.00', '12.00'), (1501, 'APP-0003', 'Height', '4.60', '1.20', '3.40'), (1502, 'APP-0003', 'Width', '3.90', '2.60', '3.90'),
 (1503, 'APP-0003', 'Mass', '61000', '26000', '35000'), (1504, 'APP-0003', 'Rear overhang', '1.50', '', ''), (1505, 'APP-0003', 'Front overhang', '0.50', '', ''),
 (1506, 'APP-0003', 'Front projection', '0.00', '', ''), (1507, 'APP-0003', 'Right overhang', '0.30', '', ''), (1508, 'APP-0003', 'Left overhang', '0.30', '', '');

-- Apply for a permit: load types and categories (cargo names by load type), axle configurations of the
-- permit vehicles with their allowed axle loads, overload charges, mass and height limits, legal dimensions, escort
-- vehicles, the SMS gateway (the stand-in on this machine) and its texts, and the DSE who raises automatic invoices.
INSERT IGNORE INTO load_types (sno, load_name) VALUES (1100, 'Stable'), (1101, 'Unstable');
INSERT IGNORE INTO load_classes (sno, loadc_name) VALUES (1100, 'Divisible'), (1101, 'Indivisible');
INSERT IGNORE INTO cargo_names (sno, cargo, clno) VALUES (1100, 'Animals', 1101);
INSERT IGNORE INTO axle_master (gvm_cal_sno, configuration_type, axel_configuration, no_axels, total_gvm) VALUES
 (1100, 1, '1+2', 2, 28000), (1101, 1, '1+2+3', 3, 52000), (1102, 2, '1+2', 2, 28000), (1103, 2, '1+2+3', 3, 52000);
INSERT IGNORE INTO axle_details (sno, gvm_cal_sno, axel_no, axel_allowed_weight, gsno, groupname) VALUES
 (1100, 1100, 1, 10000, 1, 'Single'), (1101, 1100, 2, 18000, 2, 'Tandem'),
 (1102, 1101, 1, 10000, 1, 'Single'), (1103, 1101, 2, 18000, 2, 'Tandem'), (1104, 1101, 3, 24000, 3, 'Tridem'),
 (1105, 1102, 1, 10000, 1, 'Single'), (1106, 1102, 2, 18000, 2, 'Tandem'),
 (1107, 1103, 1, 10000, 1, 'Single'), (1108, 1103, 2, 18000, 2, 'Tandem'), (1109, 1103, 3, 24000, 3, 'Tridem');
INSERT IGNORE INTO overload_gvm (over_gvm_charg_sno, over_weight_from, over_weight_to, currency_code, charge_amount, effective_date) VALUES
 (1100, 1, 5000, 'USD', 300, '2020-01-01'), (1101, 5001, 1000000, 'USD', 900, '2020-01-01');
INSERT IGNORE INTO overload_axle (over_charg_sno, over_weight_from, over_weight_to, currency_code, charge_amount, group1, group2, group3, group4, group5, group6, group7, group8, effective_date) VALUES
 (1100, 1, 2000, 'USD', 100, 100, 150, 200, 250, 0, 0, 0, 0, '2020-01-01'), (1101, 2001, 1000000, 'USD', 400, 400, 600, 800, 1000, 0, 0, 0, 0, '2020-01-01');
INSERT IGNORE INTO mass_weight (sno, mweight, weight_from, weight_to, doc1_required) VALUES
 (1100, 'Up to 100 t', 0, 100000, 'no'), (1101, 'Above 100 t', 100000.01, 1000000, 'yes');
INSERT IGNORE INTO tanesco_height (sno, height) VALUES (1100, 5.5);
INSERT IGNORE INTO legal_limits (sno, vno, vname, length, width, height, weight) VALUES
 (1100, 1, 'Low Bed Trailer', 18, 2.6, 4.6, 52000), (1101, 2, 'Semi Trailer', 17, 2.6, 4.6, 52000);
INSERT IGNORE INTO escort_vehicle (sno, vehicle_name) VALUES (1100, 'Pick-up with beacon'), (1101, 'Police car');
INSERT INTO sms_settings (sno, username, pwd, from_address, mobile_service) VALUES
 (1100, 'epermit', 'ZXBlcm1pdA==', 'EPERMIT', 'http://127.0.0.1:8086/api/v3/sendsms/plain')
 ON DUPLICATE KEY UPDATE mobile_service = VALUES(mobile_service), history = NULL;
INSERT IGNORE INTO sms_text (sno, flow_id, e_text) VALUES
 (1100, '1', 'is waiting on your desk.'), (1101, '20', 'has been submitted for an abnormal load permit.');
INSERT INTO emp_details (emp_details_id, emp_no, full_name, email_id, pwd, designation, status_code, department, workstation, mobile_number, emp_active) VALUES
 (1100, 'EMP-1100', 'Daudi Director', 'dse@ministry.example', 'RGlyZWN0b3JAMjAyNA==', 'DSE', 4, 'Abnormal Loads', 'Head Office', '255700001100', 'Active')
 ON DUPLICATE KEY UPDATE pwd = VALUES(pwd), emp_active = 'Active', flag = 'false', c_time = NULL, log_att = NULL, log_time = NULL, log_status = NULL;

-- The ALC officer's Audit Trail right: the audit screens and sign-in logs of the employee menu.
INSERT IGNORE INTO access_rights (sno, designation, mcode, screen_name, r_add, r_update, r_delete, r_view) VALUES (2000, 'ALC', 'M03', 'Audit Trail', 'Y', 'Y', 'Y', 'Y');

-- The work flow's comments on APP-0002 and APP-0003 (forwarded by the ALC officer, approved for payment) and APP-0002's
-- weight ticket, which the invoice, receipt and reports-portal pages read; the ALC's reconciliation and invoice
-- cancellation screens.
INSERT IGNORE INTO permit_comments (sno, application_no, transporter_id, comments, designation, status, status_id, comments_from, comments_given, audit_by) VALUES
 (1300, 2, 1, 'Documents complete', 'ALC', 'Forward to ALE', 2, 'ALC', 'ALE', 2), (1301, 2, 1, 'Approved', 'DSE', 'Approved for Payment', 4, 'ADS', 'DSE', 2),
 (1302, 3, 1, 'Documents complete', 'ALC', 'Forward to ALE', 2, 'ALC', 'ALE', 2), (1303, 3, 1, 'Approved', 'DSE', 'Approved for Payment', 4, 'ADS', 'DSE', 2);
INSERT IGNORE INTO weight_ticket_gvm (weight_ticket_sno, permit_app_no, axel_configuration, cargo_details, route_from, route_to, route_via, transporter_name, driver, gvm_actual_weight, gvm_allowed_weight, overload_gvm_weight, overload_gvm_fee, gvm_surcharge_amount, pfee, psurcharge, pdays, iedays) VALUES
 (1300, 'APP-0002', '1+2+3', 'Excavator on low-bed', 'Dar es Salaam', 'Dodoma', 'Morogoro', 'Haulage Example Ltd', 'Omari Driver', 52000, 52000, 0, 0, 0, 1, 1, 1, 1);
INSERT IGNORE INTO weight_ticket_surcharge (sno, weight_ticket_sno, surcharge, axel_gvm_surcharge, surcharge_type) VALUES (1300, 1300, 25.00, 2.50, 'GVM');
INSERT IGNORE INTO access_rights (sno, designation, mcode, screen_name, r_add, r_update, r_delete, r_view) VALUES
 (1300, 'ALC', 'M03', 'Reconciliation', 'Y', 'Y', 'Y', 'Y'), (1301, 'ALC', 'M03', 'Cancel Invoice', 'Y', 'Y', 'Y', 'Y');

-- Pay the permit invoice: the e-mail that carries the payment receipt, the SMS texts of a paid invoice
-- (to the DSE, whose desk the application reaches, and to the transporter) and the Swahili captions of the fee screens.
INSERT IGNORE INTO email_text (sno, flow_id, e_text) VALUES (1200, '5', 'Dear applicant, please find attached the receipt of your permit fee payment.');
INSERT IGNORE INTO sms_text (sno, flow_id, e_text) VALUES
 (1200, '15', 'has been paid and is waiting on your desk for the permit.'), (1201, '18', 'has been paid; your permit will be issued shortly.');
INSERT IGNORE INTO language_fees (sno, as_on, axle, axle_actual, axle_allowed, axle_config, axle_surcharge, fees, gvm_actual, gvm_allowed, gvm_surcharge, mean, one,
 other1, other2, other3, other4, other5, over_weight, permit_fee, ref_no, sport_buying, spot_selling, surcharge_fee, surcharges, total_fee, total_per_fee) VALUES
 (1200, 'kufikia', 'Ekseli', 'Uzito halisi', 'Uzito unaoruhusiwa', 'Mpangilio wa ekseli', 'Tozo ya ekseli', 'Ada', 'Uzito halisi wa jumla', 'Uzito wa jumla unaoruhusiwa',
  'Tozo ya uzito wa jumla', 'Wastani', 'Dola 1 ya Marekani', 'Maoni ya', 'Tarehe', 'Maoni', 'Mfumo wa Vibali vya Mizigo Mikubwa', 'Lipa', 'Uzito uliozidi',
  'Ada ya Kibali', 'Namba ya Ankara', 'Bei ya kununua', 'Bei ya kuuza', 'Tozo', 'Tozo', 'Jumla ya Ada (USD)', 'Jumla ya Ada ya Kibali');

-- The work queue and the review of an application: the work-flow steps of the desks an application passes
-- (ALE, ADS, DSE) and their outbox, and the SMS and e-mail texts of those steps.
INSERT IGNORE INTO access_rights (sno, designation, mcode, screen_name, r_add, r_update, r_delete, r_view) VALUES
 (1400, 'ALE', 'M04', 'Forward to ADS', 'Y', 'N', 'N', 'Y'), (1401, 'ALE', 'M04', 'Return to ALC', 'Y', 'N', 'N', 'Y'), (1402, 'ALE', 'M03', 'Outbox', 'N', 'N', 'N', 'Y'),
 (1403, 'ADS', 'M04', 'Forward to DSE', 'Y', 'N', 'N', 'Y'), (1404, 'ADS', 'M04', 'Return to ALE', 'Y', 'N', 'N', 'Y'), (1405, 'ADS', 'M03', 'Outbox', 'N', 'N', 'N', 'Y'),
 (1406, 'DSE', 'M04', 'Approve for Payment', 'Y', 'N', 'N', 'Y'), (1407, 'DSE', 'M04', 'Approve/Issue Permit', 'Y', 'N', 'N', 'Y'),
 (1408, 'DSE', 'M04', 'Return to Transporter', 'Y', 'N', 'N', 'Y'), (1409, 'DSE', 'M04', 'Return to ADS', 'Y', 'N', 'N', 'Y'), (1410, 'DSE', 'M03', 'Outbox', 'N', 'N', 'N', 'Y');
INSERT IGNORE INTO sms_text (sno, flow_id, e_text) VALUES
 (1400, '2', 'is waiting on your desk.'), (1401, '3', 'is waiting on your desk.'), (1402, '4', 'is waiting on your desk.'),
 (1403, '9', 'was returned to your desk.'), (1404, '10', 'was returned to your desk.'), (1405, '16', 'was returned to you: please see the comments in EPermit.'),
 (1406, '11', 'was returned to your desk.');
INSERT IGNORE INTO email_text (sno, flow_id, e_text) VALUES
 (1400, '3', 'Dear applicant, your EPermit application was returned to you with comments: please sign in to EPermit, read them and update the application.');
