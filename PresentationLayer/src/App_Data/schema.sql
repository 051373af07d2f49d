-- Permits database (MariaDB): the tables that the business layer (BusinessLayer, BusinessLayer.*)
-- and Reports.cs name. Columns carry the names of the entity properties they fill (case-insensitive),
-- and the names Reports.cs selects. Safe to run again: nothing is dropped.

-- Transporters (Registration); Reports.cs reads the company and contact columns.
CREATE TABLE IF NOT EXISTS transporter_reg (
  transporter_id BIGINT AUTO_INCREMENT PRIMARY KEY,
  trans_comp_reg_no VARCHAR(100),
  transporter_name VARCHAR(200),
  transporter_type VARCHAR(50),
  contact_person VARCHAR(200),
  designation VARCHAR(100),
  address1 VARCHAR(200),
  address2 VARCHAR(200),
  pobox VARCHAR(50),
  city VARCHAR(100),
  country VARCHAR(100),
  isd_code VARCHAR(10),
  contact_per_phone VARCHAR(50),
  contact_per_home VARCHAR(50),
  mobile_number VARCHAR(50),
  contact_per_email VARCHAR(200),
  email_id VARCHAR(200) UNIQUE,
  pwd VARCHAR(200),
  a_code VARCHAR(200),
  t_status VARCHAR(20) DEFAULT 'InActive',
  veh_reg_no VARCHAR(20) DEFAULT 'english',
  expiry_date DATETIME NULL,
  flag VARCHAR(10) DEFAULT 'false',
  c_time DATETIME NULL,
  log_att INT NULL,
  log_time DATETIME NULL,
  log_status VARCHAR(100) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME NULL,
  posted_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- Employees and the administrator (UserDetails). status_code is the designation's code in the work flow.
CREATE TABLE IF NOT EXISTS emp_details (
  emp_details_id BIGINT AUTO_INCREMENT PRIMARY KEY,
  emp_no VARCHAR(50),
  full_name VARCHAR(200),
  email_id VARCHAR(200) UNIQUE,
  pwd VARCHAR(200),
  designation VARCHAR(100),
  status_code BIGINT DEFAULT 0,
  dept_id INT NULL,
  department VARCHAR(200),
  workstation VARCHAR(200),
  mobile_number VARCHAR(50),
  emp_active VARCHAR(20) DEFAULT 'Active',
  emp_status VARCHAR(20) NULL,
  assign_designation VARCHAR(200) NULL,
  region_id BIGINT NULL,
  region_name VARCHAR(200),
  wbs_id BIGINT NULL,
  wbs_name VARCHAR(200),
  wb_id VARCHAR(50),
  wb_name VARCHAR(200),
  flag VARCHAR(10) DEFAULT 'false',
  c_time DATETIME NULL,
  log_att INT NULL,
  log_time DATETIME NULL,
  log_status VARCHAR(100) NULL,
  audit_by BIGINT NULL
);

-- Sign-in / sign-out log of employees and the admin (Track_Emp) and of transporters (Track_Trans).
CREATE TABLE IF NOT EXISTS track_emp (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  eid BIGINT,
  name VARCHAR(200),
  email VARCHAR(200),
  ip_address VARCHAR(100),
  login_time DATETIME,
  logout_time DATETIME NULL
);
CREATE TABLE IF NOT EXISTS track_trans (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  eid BIGINT,
  name VARCHAR(200),
  email VARCHAR(200),
  ip_address VARCHAR(100),
  login_time DATETIME,
  logout_time DATETIME NULL
);

-- Modules of screens and the rights of a designation on each screen (ARights; the employee menu reads them).
CREATE TABLE IF NOT EXISTS modules (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  code VARCHAR(50),
  name VARCHAR(100),
  module_status VARCHAR(20) DEFAULT 'Active'
);
CREATE TABLE IF NOT EXISTS access_rights (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  designation VARCHAR(100),
  mcode VARCHAR(50),
  screen_name VARCHAR(100),
  r_add CHAR(1) DEFAULT 'N',
  r_update CHAR(1) DEFAULT 'N',
  r_delete CHAR(1) DEFAULT 'N',
  r_view CHAR(1) DEFAULT 'N'
);

-- Delegation of one employee's desk to another for a period (AUSer).
CREATE TABLE IF NOT EXISTS assign_user (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  assign_from BIGINT,
  assign_to BIGINT,
  from_date DATETIME,
  to_date DATETIME,
  assign_status VARCHAR(20),
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- Permit applications (NewPermit); Reports.cs joins them by permit_app_no.
CREATE TABLE IF NOT EXISTS permit_apply (
  application_no BIGINT AUTO_INCREMENT PRIMARY KEY,
  permit_app_no VARCHAR(50) UNIQUE,
  transporter_id BIGINT,
  posted_date DATETIME DEFAULT CURRENT_TIMESTAMP,
  application_date DATETIME NULL,
  status VARCHAR(100),
  statusid BIGINT NULL,
  designation VARCHAR(100),
  desig_status VARCHAR(100),
  cargo_name BIGINT NULL,
  cargo_type VARCHAR(50),
  cargo_details VARCHAR(500),
  cargoload VARCHAR(200),
  cargoloadno BIGINT NULL,
  loadcat VARCHAR(200),
  loadno BIGINT NULL,
  axle_configuration VARCHAR(100),
  total_length DECIMAL(12,2) DEFAULT 0,
  total_width DECIMAL(12,2) DEFAULT 0,
  total_height DECIMAL(12,2) DEFAULT 0,
  total_weight BIGINT DEFAULT 0,
  mass_weight BIGINT DEFAULT 0,
  route_from VARCHAR(200),
  route_to VARCHAR(200),
  route_via VARCHAR(500),
  date_transport DATETIME NULL,
  to_transport DATETIME NULL,
  truck_type VARCHAR(100),
  trailer_no VARCHAR(100),
  torre_regno VARCHAR(100),
  no_vehicles BIGINT DEFAULT 0,
  no_of_escor_veh BIGINT DEFAULT 0,
  escort_veh_no1 VARCHAR(100),
  escort_veh_no2 VARCHAR(100),
  no_polices BIGINT DEFAULT 0,
  ownhire VARCHAR(20),
  hauler_name VARCHAR(200),
  hauler_street VARCHAR(200),
  hauler_city VARCHAR(100),
  hauler_country VARCHAR(100),
  hauler_zip VARCHAR(20),
  hauler_telephone VARCHAR(50),
  hauler_fax VARCHAR(50),
  hauler_email VARCHAR(200),
  tanesco_required VARCHAR(300),
  letter_trafic_police VARCHAR(300),
  survey_route_report VARCHAR(300),
  weight_ticket VARCHAR(300),
  cargo_drawings VARCHAR(300),
  advertisement VARCHAR(300),
  hire_filename VARCHAR(300),
  mas_filename VARCHAR(300),
  indivi_filename VARCHAR(300),
  ale_filename VARCHAR(300),
  desig_filename VARCHAR(300),
  advg_ct VARCHAR(100), ale_ct VARCHAR(100), desig_ct VARCHAR(100), drawings_ct VARCHAR(100),
  hire_ct VARCHAR(100), indivi_ct VARCHAR(100), mas_ct VARCHAR(100), police_ct VARCHAR(100),
  survey_ct VARCHAR(100), tanesco_ct VARCHAR(100), weight_ct VARCHAR(100),
  audit_by BIGINT NULL,
  audit_date DATETIME NULL
);

-- Where each application stands in the work flow: status_id is the code of the designation holding it.
CREATE TABLE IF NOT EXISTS application_status (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  application_no BIGINT UNIQUE,
  status VARCHAR(100),
  status_id INT,
  comments_from VARCHAR(100),
  comments_forward VARCHAR(10),
  comments_return VARCHAR(10),
  emp_read VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- Issued permits (Permit).
CREATE TABLE IF NOT EXISTS permit_details (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  permit_no BIGINT,
  application_no VARCHAR(50),
  permit_date DATETIME,
  invoice_no BIGINT,
  transporter_name VARCHAR(200),
  authorized VARCHAR(200),
  examined VARCHAR(200),
  permit_fee BIGINT DEFAULT 0,
  surcharge_fee DECIMAL(14,2) DEFAULT 0,
  receipt_no BIGINT NULL,
  permit_fee_date DATETIME NULL,
  truck_no VARCHAR(200),
  status VARCHAR(100)
);

-- Invoices of applications (Invoice) and payments (Payment).
CREATE TABLE IF NOT EXISTS permit_invoice (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  permit_app_no VARCHAR(50),
  permit_fee BIGINT DEFAULT 0,
  surcharge_fee DECIMAL(14,2) DEFAULT 0,
  total_fee DECIMAL(14,2) DEFAULT 0,
  total_fee_local DECIMAL(14,2) DEFAULT 0,
  paid_fee DECIMAL(14,2) DEFAULT 0,
  bot DECIMAL(14,4) DEFAULT 0,
  exchange_date DATETIME NULL,
  submit_date DATETIME DEFAULT CURRENT_TIMESTAMP,
  expired_date DATETIME NULL,
  control_no VARCHAR(50),
  status VARCHAR(50),
  audit_by BIGINT NULL
);
CREATE TABLE IF NOT EXISTS payment_table (
  payment_sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  application_no VARCHAR(50),
  payment_trans_no VARCHAR(100),
  receipt_no VARCHAR(100),
  payment_date DATETIME,
  control_num VARCHAR(50),
  amount BIGINT DEFAULT 0,
  pay_name VARCHAR(200),
  pay_email VARCHAR(200),
  cell_num VARCHAR(50),
  payment_type VARCHAR(50),
  currency VARCHAR(10),
  message VARCHAR(500),
  batch_no VARCHAR(100),
  authorize_id VARCHAR(100),
  secure_hash VARCHAR(200),
  response_code VARCHAR(20),
  merchant VARCHAR(100),
  card VARCHAR(50),
  token VARCHAR(200),
  response VARCHAR(500),
  bot DECIMAL(14,4) DEFAULT 0,
  audit_by BIGINT NULL,
  status VARCHAR(50)
);
CREATE TABLE IF NOT EXISTS payment_service (
  payment_sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  application_no VARCHAR(50),
  payment_trans_no VARCHAR(100),
  control_num VARCHAR(50),
  bill_amount BIGINT,
  status VARCHAR(200) NULL,
  authorize_id VARCHAR(100),
  card VARCHAR(50),
  sp_code VARCHAR(50),
  response VARCHAR(500),
  audit_date DATETIME
);

-- Master data Reports.cs reads.
CREATE TABLE IF NOT EXISTS permit_vehicle_details (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  permit_app_no VARCHAR(50),
  vehicle_sno BIGINT NULL,
  registration_no VARCHAR(100),
  certificate_no VARCHAR(100)
);
CREATE TABLE IF NOT EXISTS permit_schedule (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  application_no VARCHAR(50),
  travel_date DATETIME,
  travel_from VARCHAR(200),
  travel_to VARCHAR(200),
  travel_time_from VARCHAR(20),
  travel_time_to VARCHAR(20),
  distance INT,
  parking_place VARCHAR(200),
  audit_by BIGINT NULL,
  audit_date DATETIME
);

-- Weighbridge/police verifications of permits (WBS_Details).
CREATE TABLE IF NOT EXISTS wbs_details (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  wb_id VARCHAR(50),
  permit_app_no VARCHAR(50),
  permit_no BIGINT,
  verify_name VARCHAR(200),
  comminets VARCHAR(500),
  posted_by BIGINT,
  posted_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- Setup (master data) of the work flow; rows replaced by a change stay with history = 'yes'.
-- A cargo name, optionally of a cargo load class (Clno/Cload) (Cargo).
CREATE TABLE IF NOT EXISTS cargo_names (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  cargo VARCHAR(500),
  clno BIGINT,
  cload VARCHAR(500),
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The number of days a permit is valid (PermitDays).
CREATE TABLE IF NOT EXISTS permit_days (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  valid_days BIGINT,
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The number of days an invoice stays payable (InvoiceDays).
CREATE TABLE IF NOT EXISTS invoice_days (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  days BIGINT,
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The surcharge rate on permit fees (Surcharge).
CREATE TABLE IF NOT EXISTS surcharge (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  s_surcharge BIGINT,
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The permit fee (PermitAmount).
CREATE TABLE IF NOT EXISTS permit_fee (
  permit_fee_sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  fee BIGINT,
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The load height above which the power company must be asked (Tanesco_Height).
CREATE TABLE IF NOT EXISTS tanesco_height (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  height DECIMAL(14,2),
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- A department of the ministry (Department).
CREATE TABLE IF NOT EXISTS department (
  deptid BIGINT AUTO_INCREMENT PRIMARY KEY,
  department_name VARCHAR(500),
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- A designation (role) of the work flow; StatusCodes is its code on the applications' desks (Designation).
CREATE TABLE IF NOT EXISTS designation (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  desig VARCHAR(500),
  desig_name VARCHAR(500),
  status_codes INT,
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- A cargo mass range and whether it needs a document (MassWeight).
CREATE TABLE IF NOT EXISTS mass_weight (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  mweight VARCHAR(500),
  weight_from DECIMAL(14,2),
  weight_to DECIMAL(14,2),
  doc1_required VARCHAR(500)
);

-- The permitted overhang of a load (OverHang).
CREATE TABLE IF NOT EXISTS overhang (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  left_hang VARCHAR(500),
  right_hang VARCHAR(500),
  wall VARCHAR(500),
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- An escort vehicle type (Vehicle).
CREATE TABLE IF NOT EXISTS escort_vehicle (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  vehicle_name VARCHAR(500),
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- A vehicle type and how many registration numbers it takes (V_Types).
CREATE TABLE IF NOT EXISTS vehicle_types (
  vehicle_sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  vehicle_name VARCHAR(500),
  no_registrations INT
);

-- A permit vehicle type and how many registration numbers it takes (P_Vehicle).
CREATE TABLE IF NOT EXISTS permit_vehicle (
  vehicle_sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  vehicle_name VARCHAR(500),
  no_registrations INT,
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- A height/width range of a permit vehicle type (P_Vehicle_H_W).
CREATE TABLE IF NOT EXISTS permit_vehicle_hw (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  vehicle_sno BIGINT,
  h_w_from DECIMAL(14,2),
  h_w_to DECIMAL(14,2)
);

-- A load type (Load).
CREATE TABLE IF NOT EXISTS load_types (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  load_name VARCHAR(500)
);

-- A cargo load class (LoadC).
CREATE TABLE IF NOT EXISTS load_classes (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  loadc_name VARCHAR(500)
);

-- The terms of use text shown to transporters (T_Use).
CREATE TABLE IF NOT EXISTS terms_of_use (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  e_text VARCHAR(500),
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The legal dimension limits of a vehicle type (VNO) (Legal).
CREATE TABLE IF NOT EXISTS legal_limits (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  vno BIGINT,
  vname VARCHAR(500),
  length DECIMAL(14,2),
  width DECIMAL(14,2),
  height DECIMAL(14,2),
  weight BIGINT,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- A region of weighbridge stations (Region).
CREATE TABLE IF NOT EXISTS region (
  regionid BIGINT AUTO_INCREMENT PRIMARY KEY,
  region_name VARCHAR(500),
  region_status VARCHAR(500)
);

-- An axle group (Groups).
CREATE TABLE IF NOT EXISTS axle_groups (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  group_name VARCHAR(500),
  descr VARCHAR(500)
);

-- The SMS gateway settings (the password stored base64-encoded) (S_SMS).
CREATE TABLE IF NOT EXISTS sms_settings (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  username VARCHAR(500),
  pwd VARCHAR(500),
  from_address VARCHAR(500),
  mobile_service VARCHAR(500),
  history VARCHAR(10) NULL
);

-- The mail server settings (the password stored base64-encoded) (S_SMTP).
CREATE TABLE IF NOT EXISTS smtp_settings (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  smtp_address VARCHAR(500),
  smtp_port VARCHAR(500),
  from_address VARCHAR(500),
  smtp_uname VARCHAR(500),
  smtp_password VARCHAR(500),
  ssl_enable VARCHAR(500),
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The e-mail text of a work-flow step (Flow_ID) (EText).
CREATE TABLE IF NOT EXISTS email_text (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  flow_id VARCHAR(500),
  e_text VARCHAR(500),
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The SMS text of a work-flow step (Flow_ID) (SText).
CREATE TABLE IF NOT EXISTS sms_text (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  flow_id VARCHAR(500),
  e_text VARCHAR(500),
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- A notice to transporters, shown while it is in force (Notifi).
CREATE TABLE IF NOT EXISTS notifications (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  title VARCHAR(500),
  descrip VARCHAR(500),
  days BIGINT,
  effective_date DATETIME,
  expired_date DATETIME,
  doc1_ct VARCHAR(500),
  doc1_filename VARCHAR(500),
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- A module of screens (its Code is the MCode of the access rights) (Modules).
CREATE TABLE IF NOT EXISTS modules (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  code VARCHAR(500),
  name VARCHAR(500),
  module_status VARCHAR(500)
);

-- A role (Roles).
CREATE TABLE IF NOT EXISTS roles (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  code VARCHAR(500),
  descr VARCHAR(500),
  admin1 VARCHAR(500),
  role_status VARCHAR(500)
);

-- An activity (screen) of a module (Activities).
CREATE TABLE IF NOT EXISTS activities (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  code VARCHAR(500),
  descr VARCHAR(500),
  msno BIGINT,
  mname VARCHAR(500),
  activity_status VARCHAR(500)
);

-- Weighbridge stations of a region (WBS) and their weighbridges (WBS_Details.WbID / Wb_Name).
CREATE TABLE IF NOT EXISTS wbs (
  wbsid BIGINT AUTO_INCREMENT PRIMARY KEY,
  wbs_name VARCHAR(200),
  region_id BIGINT
);
CREATE TABLE IF NOT EXISTS weighbridge (
  wbid VARCHAR(50) PRIMARY KEY,
  wb_name VARCHAR(200),
  wbs_id BIGINT
);

-- Swahili captions of the transporter screens (Language_*, one row each) and the screens assigned to each designation (Assign).
CREATE TABLE IF NOT EXISTS language_permit (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `aaxleload` TEXT,
  `add_application` TEXT,
  `add1` TEXT,
  `add2` TEXT,
  `add3` TEXT,
  `add4` TEXT,
  `add5` TEXT,
  `advg` TEXT,
  `ainfo` TEXT,
  `apdetails` TEXT,
  `app_date_time` TEXT,
  `attach` TEXT,
  `axle_config` TEXT,
  `axle_weight` TEXT,
  `axleno` TEXT,
  `axlespace` TEXT,
  `belnolio` TEXT,
  `cancel` TEXT,
  `captcha` TEXT,
  `cargo_details` TEXT,
  `cargo_image` TEXT,
  `cargo_name` TEXT,
  `certificate` TEXT,
  `city` TEXT,
  `comments` TEXT,
  `country` TEXT,
  `edit_application` TEXT,
  `email` TEXT,
  `escort` TEXT,
  `ev_reg` TEXT,
  `ev_type` TEXT,
  `fax` TEXT,
  `fee_sur` TEXT,
  `from` TEXT,
  `height` TEXT,
  `ixlero` TEXT,
  `journey` TEXT,
  `journey_date` TEXT,
  `laden` TEXT,
  `length` TEXT,
  `load` TEXT,
  `loadcat` TEXT,
  `loadinfo` TEXT,
  `loadtype` TEXT,
  `mass` TEXT,
  `mowtc` TEXT,
  `napplicant` TEXT,
  `nhauler` TEXT,
  `no_police` TEXT,
  `no_vehicle` TEXT,
  `odrawbar` TEXT,
  `ofront` TEXT,
  `oleft` TEXT,
  `orear` TEXT,
  `oright` TEXT,
  `phone1` TEXT,
  `police` TEXT,
  `raxleload` TEXT,
  `route` TEXT,
  `route_survey` TEXT,
  `street` TEXT,
  `submit` TEXT,
  `t_registration` TEXT,
  `t_schedule` TEXT,
  `tanesco` TEXT,
  `tanroads` TEXT,
  `telephone` TEXT,
  `tinfo` TEXT,
  `to` TEXT,
  `total_weight` TEXT,
  `type_cnames` TEXT,
  `type_vehicle` TEXT,
  `udocument` TEXT,
  `uladen` TEXT,
  `v_cargo_details` TEXT,
  `v_registration` TEXT,
  `vconfig` TEXT,
  `via` TEXT,
  `view_application` TEXT,
  `vlease` TEXT,
  `vrdet` TEXT,
  `vrdetails` TEXT,
  `width` TEXT,
  `zip` TEXT
);
CREATE TABLE IF NOT EXISTS language_fees (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `as_on` TEXT,
  `axle` TEXT,
  `axle_actual` TEXT,
  `axle_allowed` TEXT,
  `axle_config` TEXT,
  `axle_surcharge` TEXT,
  `fees` TEXT,
  `gvm_actual` TEXT,
  `gvm_allowed` TEXT,
  `gvm_surcharge` TEXT,
  `mean` TEXT,
  `one` TEXT,
  `other1` TEXT,
  `other2` TEXT,
  `other3` TEXT,
  `other4` TEXT,
  `other5` TEXT,
  `over_weight` TEXT,
  `permit_fee` TEXT,
  `ref_no` TEXT,
  `sport_buying` TEXT,
  `spot_selling` TEXT,
  `surcharge_fee` TEXT,
  `surcharges` TEXT,
  `total_fee` TEXT,
  `total_per_fee` TEXT
);
CREATE TABLE IF NOT EXISTS language_reg (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `address2` TEXT,
  `cancel` TEXT,
  `captcha` TEXT,
  `city` TEXT,
  `company_name` TEXT,
  `contact_person` TEXT,
  `country` TEXT,
  `email_id` TEXT,
  `home` TEXT,
  `land` TEXT,
  `mobile` TEXT,
  `pobox` TEXT,
  `register` TEXT,
  `registration` TEXT,
  `tin` TEXT,
  `title` TEXT,
  `transporter` TEXT,
  `transporter_type` TEXT,
  `zip` TEXT
);
CREATE TABLE IF NOT EXISTS language_travel (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `appno` TEXT,
  `cancel` TEXT,
  `create` TEXT,
  `delete` TEXT,
  `distance` TEXT,
  `other1` TEXT,
  `parking` TEXT,
  `tdate` TEXT,
  `tfrom` TEXT,
  `ttfrom` TEXT,
  `tto` TEXT,
  `ttto` TEXT,
  `update` TEXT
);
CREATE TABLE IF NOT EXISTS language_inbox (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `acolumn` TEXT,
  `appdate` TEXT,
  `appno` TEXT,
  `cname` TEXT,
  `inbox` TEXT,
  `rfrom` TEXT,
  `rto` TEXT,
  `status` TEXT,
  `view` TEXT
);
CREATE TABLE IF NOT EXISTS language_password (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `cpass` TEXT,
  `curpassword` TEXT,
  `newpassword` TEXT,
  `pexpired` TEXT,
  `repassword` TEXT,
  `reset` TEXT,
  `submit` TEXT
);
CREATE TABLE IF NOT EXISTS language_templates (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `templates` TEXT
);
CREATE TABLE IF NOT EXISTS language_menu (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `apermit` TEXT,
  `archive` TEXT,
  `cpassword` TEXT,
  `dashboard` TEXT,
  `inbox` TEXT,
  `templates` TEXT,
  `uapplications` TEXT,
  `vpdata` TEXT
);
CREATE TABLE IF NOT EXISTS language_others (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `logout` TEXT,
  `logtime` TEXT,
  `no_comment` TEXT,
  `other1` TEXT,
  `other2` TEXT,
  `other3` TEXT,
  `other4` TEXT,
  `police` TEXT,
  `tanesco` TEXT,
  `welcome` TEXT
);
CREATE TABLE IF NOT EXISTS language_dash (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `apayment` TEXT,
  `apermit` TEXT,
  `dashboard` TEXT,
  `inprocess` TEXT,
  `preceived` TEXT,
  `tapplications` TEXT,
  `view` TEXT
);
CREATE TABLE IF NOT EXISTS assign_screens (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  `a_payment_dse` VARCHAR(20),
  `a_permit_dse` VARCHAR(20),
  `a_users` VARCHAR(20),
  `archive` VARCHAR(20),
  `assign_screens` VARCHAR(20),
  `assign_user` VARCHAR(20),
  `audit_trail` VARCHAR(20),
  `cargo_names` VARCHAR(20),
  `change_password` VARCHAR(20),
  `desig` VARCHAR(20),
  `designation` VARCHAR(20),
  `dynamic_reports` VARCHAR(20),
  `email_text` VARCHAR(20),
  `fwd_ads_ale` VARCHAR(20),
  `fwd_ale_alc` VARCHAR(20),
  `fwd_dm_ps` VARCHAR(20),
  `fwd_dps_dse` VARCHAR(20),
  `fwd_dse_ads` VARCHAR(20),
  `fwd_minister_dm` VARCHAR(20),
  `fwd_minister_ps` VARCHAR(20),
  `fwd_ps_dps` VARCHAR(20),
  `fwd_ps_dse` VARCHAR(20),
  `invoice_validity` VARCHAR(20),
  `language` VARCHAR(20),
  `misc1` VARCHAR(20),
  `misc2` VARCHAR(20),
  `misc3` VARCHAR(20),
  `misc4` VARCHAR(20),
  `misc5` VARCHAR(20),
  `misc6` VARCHAR(20),
  `misc7` VARCHAR(20),
  `misc8` VARCHAR(20),
  `misc9` VARCHAR(20),
  `outbox` VARCHAR(20),
  `r_ads_dse` VARCHAR(20),
  `r_alc_ale` VARCHAR(20),
  `r_ale_ads` VARCHAR(20),
  `r_dm_minister` VARCHAR(20),
  `r_dse_dps` VARCHAR(20),
  `r_dse_ps` VARCHAR(20),
  `r_ps_dm` VARCHAR(20),
  `r_ps_minister` VARCHAR(20),
  `r_transporter_dse` VARCHAR(20),
  `reports` VARCHAR(20),
  `s_axle_overload` VARCHAR(20),
  `s_axles` VARCHAR(20),
  `s_categories` VARCHAR(20),
  `s_depts` VARCHAR(20),
  `s_employees` VARCHAR(20),
  `s_gvm_overload` VARCHAR(20),
  `s_p_days` VARCHAR(20),
  `s_p_fees` VARCHAR(20),
  `s_p_surcharge` VARCHAR(20),
  `s_p_vehicles` VARCHAR(20),
  `s_s_vehicles` VARCHAR(20),
  `s_tanesco_height` VARCHAR(20),
  `search_permit_po_wb` VARCHAR(20),
  `sms_set` VARCHAR(20),
  `sms_text` VARCHAR(20),
  `smtp_set` VARCHAR(20),
  `status_id` BIGINT,
  `t_use` VARCHAR(20),
  `transporter_details` VARCHAR(20)
);

-- Dimensions categories (Reports.cs reads width_from/width_to) and the overload fees.
-- A dimensions category (by load width) and what an application in it needs (CategoryDetails).
CREATE TABLE IF NOT EXISTS dimensions_category_master (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  width_from DECIMAL(14,2),
  width_to DECIMAL(14,2),
  length_from DECIMAL(14,2),
  length_to DECIMAL(14,2),
  permit_required VARCHAR(500),
  escort_veh_required VARCHAR(500),
  no_of_escor_veh INT,
  weight_ticket VARCHAR(500),
  letter_trafic_police VARCHAR(500),
  survey_route_report VARCHAR(500),
  advertisement VARCHAR(500),
  history VARCHAR(10) NULL,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The fee per axle group for an axle overload range, from a date on (OverloadAxel).
CREATE TABLE IF NOT EXISTS overload_axle (
  over_charg_sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  over_weight_from BIGINT,
  over_weight_to BIGINT,
  currency_code VARCHAR(500),
  charge_amount DECIMAL(14,2),
  group1 DECIMAL(14,2),
  group2 DECIMAL(14,2),
  group3 DECIMAL(14,2),
  group4 DECIMAL(14,2),
  group5 INT,
  group6 INT,
  group7 INT,
  group8 INT,
  effective_date DATETIME,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- The fee for a gross vehicle mass overload range, from a date on (OverloadGVM).
CREATE TABLE IF NOT EXISTS overload_gvm (
  over_gvm_charg_sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  over_weight_from BIGINT,
  over_weight_to BIGINT,
  currency_code VARCHAR(500),
  charge_amount DECIMAL(14,2),
  effective_date DATETIME,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- Axle configurations of the permit vehicle types and their axles (AxelDetails).
CREATE TABLE IF NOT EXISTS axle_master (
  gvm_cal_sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  configuration_type BIGINT,
  axel_configuration VARCHAR(100),
  no_axels BIGINT,
  total_gvm BIGINT,
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS axle_details (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  gvm_cal_sno BIGINT,
  axel_no BIGINT,
  axel_allowed_weight BIGINT,
  gsno BIGINT,
  groupname VARCHAR(200),
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- Weight tickets of applications (WeightTicketGVM), their axles and total surcharge (WeightTicketAxel).
CREATE TABLE IF NOT EXISTS weight_ticket_gvm (
  weight_ticket_sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  permit_app_no VARCHAR(50),
  axel_configuration VARCHAR(100),
  cargo_details VARCHAR(500),
  route_from VARCHAR(200),
  route_to VARCHAR(200),
  route_via VARCHAR(500),
  transporter_name VARCHAR(200),
  driver VARCHAR(200),
  gvm_actual_weight BIGINT DEFAULT 0,
  gvm_allowed_weight BIGINT DEFAULT 0,
  overload_gvm_weight BIGINT DEFAULT 0,
  overload_gvm_fee DECIMAL(14,2) DEFAULT 0,
  gvm_surcharge_amount BIGINT DEFAULT 0,
  pfee BIGINT NULL,
  psurcharge BIGINT NULL,
  pdays BIGINT NULL,
  iedays BIGINT NULL,
  tanesco INT NULL,
  smtp BIGINT NULL,
  etext BIGINT NULL,
  stext BIGINT NULL
);
CREATE TABLE IF NOT EXISTS weight_ticket_axel (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  weight_ticket_sno BIGINT,
  axel_no VARCHAR(20),
  axel_actual_weight BIGINT DEFAULT 0,
  axel_allowed_weight BIGINT DEFAULT 0,
  axle_space VARCHAR(50),
  overload_weight BIGINT DEFAULT 0,
  adjusted_weight BIGINT DEFAULT 0,
  fees DECIMAL(14,2) DEFAULT 0,
  axel_surcharge_amount INT DEFAULT 0,
  surcharge_rate BIGINT DEFAULT 0
);
CREATE TABLE IF NOT EXISTS weight_ticket_surcharge (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  weight_ticket_sno BIGINT,
  surcharge DECIMAL(14,2) DEFAULT 0,
  axel_gvm_surcharge DECIMAL(14,2) DEFAULT 0,
  surcharge_type VARCHAR(50)
);

-- Comments on applications as they move between desks (AddComments, PermitComments) and who opened them.
CREATE TABLE IF NOT EXISTS permit_comments (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  application_no BIGINT,
  transporter_id BIGINT NULL,
  comments TEXT,
  designation VARCHAR(100),
  status VARCHAR(100),
  status_id INT NULL,
  comments_from VARCHAR(100),
  comments_given VARCHAR(100),
  audit_by BIGINT NULL,
  audit_date DATETIME DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS comment_views (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  emp_details_id BIGINT,
  transporter_id BIGINT,
  application_no BIGINT,
  view_date DATETIME
);

-- The register of issued permits kept for the reports portal (MIS_OLP).
CREATE TABLE IF NOT EXISTS mis_olp (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  permit_application_no VARCHAR(50),
  serialno VARCHAR(50),
  ms VARCHAR(200),
  issuedate DATETIME NULL,
  poboxno VARCHAR(200),
  letterno VARCHAR(50),
  letterof DATETIME NULL,
  permitms VARCHAR(200),
  equipmentfrom VARCHAR(200),
  equipmentto VARCHAR(200),
  equipmentvia VARCHAR(500),
  validdays INT,
  trips INT,
  originatingofficer VARCHAR(200),
  authorizingofficer VARCHAR(200),
  createdby INT,
  truckregno VARCHAR(200),
  enginehp INT,
  cargo VARCHAR(200),
  axleconfiguration VARCHAR(100),
  dimensions VARCHAR(200),
  grossweight BIGINT
);

-- The fees and escorts of an entry of that register (MIS_OLPC).
CREATE TABLE IF NOT EXISTS mis_olpc (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  permitid BIGINT,
  trafficpolice VARCHAR(50),
  vehicles VARCHAR(50),
  vehicleregno VARCHAR(500),
  regno VARCHAR(500),
  tzs DECIMAL(14,2),
  usd DECIMAL(14,2),
  abnormalpermitno INT,
  feeofusd DECIMAL(14,2),
  feeoftzs DECIMAL(14,2),
  ervno INT,
  ervdate DATETIME NULL,
  createdby INT
);

-- Escort vehicles and prime-mover documents of applications (EVRegistration, HorseRegistration).
CREATE TABLE IF NOT EXISTS escort_vehicle_details (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  permit_app_no VARCHAR(50),
  vehicle_sno BIGINT NULL,
  registration_no VARCHAR(100)
);
CREATE TABLE IF NOT EXISTS horse_details (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  permit_app_no VARCHAR(50),
  vehicle_sno BIGINT NULL,
  horse_filename VARCHAR(300),
  horse_ct VARCHAR(100)
);

-- Schedules set by employees, exchange rates, vehicle dimensions and registry look-ups, permit conditions, route surveys.
CREATE TABLE IF NOT EXISTS emp_schedule (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  application_no VARCHAR(50),
  travel_date DATETIME,
  travel_from VARCHAR(200),
  travel_to VARCHAR(200),
  travel_time_from VARCHAR(20),
  travel_time_to VARCHAR(20),
  distance INT,
  parking_place VARCHAR(200),
  audit_by BIGINT NULL,
  audit_date DATETIME
);
CREATE TABLE IF NOT EXISTS dollar_conversion (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  exchange_date VARCHAR(50),
  mean VARCHAR(50),
  spot_buying VARCHAR(50),
  spot_selling VARCHAR(50),
  payment_date DATETIME
);
CREATE TABLE IF NOT EXISTS tinfo (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  application_no VARCHAR(50),
  type VARCHAR(50),
  laden VARCHAR(50),
  unladen VARCHAR(50),
  `load` VARCHAR(50),
  audit_by BIGINT NULL
);
CREATE TABLE IF NOT EXISTS tri_info (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  app_no VARCHAR(50),
  reg_no VARCHAR(100), tin_no VARCHAR(100), owner_name VARCHAR(200), owner_add VARCHAR(300), phone VARCHAR(50), license_valid VARCHAR(50),
  chasis_no VARCHAR(100), eng_capa VARCHAR(50), body_type VARCHAR(100), model VARCHAR(100), vehicle_cat VARCHAR(100), tar_weight VARCHAR(50),
  gross_weight VARCHAR(50), no_axles INT
);
CREATE TABLE IF NOT EXISTS tra_reg_status (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  app_no VARCHAR(50),
  reg_no VARCHAR(100),
  status VARCHAR(50),
  reason VARCHAR(300),
  audit_date DATETIME
);
CREATE TABLE IF NOT EXISTS permit_terms (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  permit_app_no VARCHAR(50),
  conditions TEXT,
  audit_by BIGINT NULL,
  audit_date DATETIME
);
CREATE TABLE IF NOT EXISTS route_survey (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  route_survey_no VARCHAR(50),
  route_details TEXT,
  route_survey_date DATETIME,
  valid_date DATETIME,
  route_survey_link_report VARCHAR(300),
  audit_by BIGINT NULL,
  audit_date DATETIME
);

-- The payment gateway's reconciliation lines (Reconciliation).
CREATE TABLE IF NOT EXISTS reconciliation (
  sno BIGINT AUTO_INCREMENT PRIMARY KEY,
  recon_date DATE,
  bill_id VARCHAR(50),
  control_no VARCHAR(50),
  receipt_no VARCHAR(100),
  payer_name VARCHAR(200),
  amount BIGINT,
  paid_date DATETIME
);

-- Employees of the three-tier demo pages AddeEmployee, DisplayEmployee, DeleteEmployee (BusinessLogicLayer.Employee).
CREATE TABLE IF NOT EXISTS employee (
  eno INT PRIMARY KEY,
  ename VARCHAR(200),
  salary DOUBLE
);

-- The audit trail (the Audit* pages): each change of an audited table leaves a row in <table>_audit with its
-- action (status_flag I = insert, U = update, D = delete), its time (changed_on), the values the page lists and
-- audit_by (who made the row as it then stood; a delete keeps the deleted row's). Written by these triggers.
-- smtp_settings and transporter_reg, which the seed and the sign-in rewrite, count an update only when a listed value changes.
CREATE TABLE IF NOT EXISTS permit_fee_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, permit_fee_sno, fee, history, audit_by FROM permit_fee WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS permit_fee_ai AFTER INSERT ON permit_fee FOR EACH ROW INSERT INTO permit_fee_audit VALUES ('I', NOW(), NEW.permit_fee_sno, NEW.fee, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_fee_au AFTER UPDATE ON permit_fee FOR EACH ROW INSERT INTO permit_fee_audit VALUES ('U', NOW(), NEW.permit_fee_sno, NEW.fee, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_fee_ad AFTER DELETE ON permit_fee FOR EACH ROW INSERT INTO permit_fee_audit VALUES ('D', NOW(), OLD.permit_fee_sno, OLD.fee, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS permit_days_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, valid_days, history, audit_by FROM permit_days WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS permit_days_ai AFTER INSERT ON permit_days FOR EACH ROW INSERT INTO permit_days_audit VALUES ('I', NOW(), NEW.sno, NEW.valid_days, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_days_au AFTER UPDATE ON permit_days FOR EACH ROW INSERT INTO permit_days_audit VALUES ('U', NOW(), NEW.sno, NEW.valid_days, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_days_ad AFTER DELETE ON permit_days FOR EACH ROW INSERT INTO permit_days_audit VALUES ('D', NOW(), OLD.sno, OLD.valid_days, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS invoice_days_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, days, history, audit_by FROM invoice_days WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS invoice_days_ai AFTER INSERT ON invoice_days FOR EACH ROW INSERT INTO invoice_days_audit VALUES ('I', NOW(), NEW.sno, NEW.days, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS invoice_days_au AFTER UPDATE ON invoice_days FOR EACH ROW INSERT INTO invoice_days_audit VALUES ('U', NOW(), NEW.sno, NEW.days, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS invoice_days_ad AFTER DELETE ON invoice_days FOR EACH ROW INSERT INTO invoice_days_audit VALUES ('D', NOW(), OLD.sno, OLD.days, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS surcharge_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, s_surcharge, history, audit_by FROM surcharge WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS surcharge_ai AFTER INSERT ON surcharge FOR EACH ROW INSERT INTO surcharge_audit VALUES ('I', NOW(), NEW.sno, NEW.s_surcharge, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS surcharge_au AFTER UPDATE ON surcharge FOR EACH ROW INSERT INTO surcharge_audit VALUES ('U', NOW(), NEW.sno, NEW.s_surcharge, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS surcharge_ad AFTER DELETE ON surcharge FOR EACH ROW INSERT INTO surcharge_audit VALUES ('D', NOW(), OLD.sno, OLD.s_surcharge, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS tanesco_height_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, height, history, audit_by FROM tanesco_height WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS tanesco_height_ai AFTER INSERT ON tanesco_height FOR EACH ROW INSERT INTO tanesco_height_audit VALUES ('I', NOW(), NEW.sno, NEW.height, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS tanesco_height_au AFTER UPDATE ON tanesco_height FOR EACH ROW INSERT INTO tanesco_height_audit VALUES ('U', NOW(), NEW.sno, NEW.height, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS tanesco_height_ad AFTER DELETE ON tanesco_height FOR EACH ROW INSERT INTO tanesco_height_audit VALUES ('D', NOW(), OLD.sno, OLD.height, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS department_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, deptid, department_name, history, audit_by FROM department WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS department_ai AFTER INSERT ON department FOR EACH ROW INSERT INTO department_audit VALUES ('I', NOW(), NEW.deptid, NEW.department_name, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS department_au AFTER UPDATE ON department FOR EACH ROW INSERT INTO department_audit VALUES ('U', NOW(), NEW.deptid, NEW.department_name, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS department_ad AFTER DELETE ON department FOR EACH ROW INSERT INTO department_audit VALUES ('D', NOW(), OLD.deptid, OLD.department_name, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS escort_vehicle_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, vehicle_name, history, audit_by FROM escort_vehicle WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS escort_vehicle_ai AFTER INSERT ON escort_vehicle FOR EACH ROW INSERT INTO escort_vehicle_audit VALUES ('I', NOW(), NEW.sno, NEW.vehicle_name, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS escort_vehicle_au AFTER UPDATE ON escort_vehicle FOR EACH ROW INSERT INTO escort_vehicle_audit VALUES ('U', NOW(), NEW.sno, NEW.vehicle_name, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS escort_vehicle_ad AFTER DELETE ON escort_vehicle FOR EACH ROW INSERT INTO escort_vehicle_audit VALUES ('D', NOW(), OLD.sno, OLD.vehicle_name, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS permit_vehicle_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, vehicle_sno, vehicle_name, no_registrations, history, audit_by FROM permit_vehicle WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS permit_vehicle_ai AFTER INSERT ON permit_vehicle FOR EACH ROW INSERT INTO permit_vehicle_audit VALUES ('I', NOW(), NEW.vehicle_sno, NEW.vehicle_name, NEW.no_registrations, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_vehicle_au AFTER UPDATE ON permit_vehicle FOR EACH ROW INSERT INTO permit_vehicle_audit VALUES ('U', NOW(), NEW.vehicle_sno, NEW.vehicle_name, NEW.no_registrations, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_vehicle_ad AFTER DELETE ON permit_vehicle FOR EACH ROW INSERT INTO permit_vehicle_audit VALUES ('D', NOW(), OLD.vehicle_sno, OLD.vehicle_name, OLD.no_registrations, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS terms_of_use_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, e_text, history, audit_by FROM terms_of_use WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS terms_of_use_ai AFTER INSERT ON terms_of_use FOR EACH ROW INSERT INTO terms_of_use_audit VALUES ('I', NOW(), NEW.sno, NEW.e_text, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS terms_of_use_au AFTER UPDATE ON terms_of_use FOR EACH ROW INSERT INTO terms_of_use_audit VALUES ('U', NOW(), NEW.sno, NEW.e_text, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS terms_of_use_ad AFTER DELETE ON terms_of_use FOR EACH ROW INSERT INTO terms_of_use_audit VALUES ('D', NOW(), OLD.sno, OLD.e_text, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS email_text_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, flow_id, e_text, history, audit_by FROM email_text WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS email_text_ai AFTER INSERT ON email_text FOR EACH ROW INSERT INTO email_text_audit VALUES ('I', NOW(), NEW.sno, NEW.flow_id, NEW.e_text, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS email_text_au AFTER UPDATE ON email_text FOR EACH ROW INSERT INTO email_text_audit VALUES ('U', NOW(), NEW.sno, NEW.flow_id, NEW.e_text, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS email_text_ad AFTER DELETE ON email_text FOR EACH ROW INSERT INTO email_text_audit VALUES ('D', NOW(), OLD.sno, OLD.flow_id, OLD.e_text, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS sms_text_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, flow_id, e_text, history, audit_by FROM sms_text WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS sms_text_ai AFTER INSERT ON sms_text FOR EACH ROW INSERT INTO sms_text_audit VALUES ('I', NOW(), NEW.sno, NEW.flow_id, NEW.e_text, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS sms_text_au AFTER UPDATE ON sms_text FOR EACH ROW INSERT INTO sms_text_audit VALUES ('U', NOW(), NEW.sno, NEW.flow_id, NEW.e_text, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS sms_text_ad AFTER DELETE ON sms_text FOR EACH ROW INSERT INTO sms_text_audit VALUES ('D', NOW(), OLD.sno, OLD.flow_id, OLD.e_text, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS smtp_settings_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, smtp_address, smtp_port, from_address, smtp_uname, ssl_enable, history, audit_by FROM smtp_settings WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS smtp_settings_ai AFTER INSERT ON smtp_settings FOR EACH ROW INSERT INTO smtp_settings_audit VALUES ('I', NOW(), NEW.sno, NEW.smtp_address, NEW.smtp_port, NEW.from_address, NEW.smtp_uname, NEW.ssl_enable, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS smtp_settings_au AFTER UPDATE ON smtp_settings FOR EACH ROW INSERT INTO smtp_settings_audit SELECT 'U', NOW(), NEW.sno, NEW.smtp_address, NEW.smtp_port, NEW.from_address, NEW.smtp_uname, NEW.ssl_enable, NEW.history, NEW.audit_by FROM DUAL WHERE NOT (OLD.smtp_address <=> NEW.smtp_address AND OLD.smtp_port <=> NEW.smtp_port AND OLD.from_address <=> NEW.from_address AND OLD.smtp_uname <=> NEW.smtp_uname AND OLD.ssl_enable <=> NEW.ssl_enable AND OLD.history <=> NEW.history AND OLD.audit_by <=> NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS smtp_settings_ad AFTER DELETE ON smtp_settings FOR EACH ROW INSERT INTO smtp_settings_audit VALUES ('D', NOW(), OLD.sno, OLD.smtp_address, OLD.smtp_port, OLD.from_address, OLD.smtp_uname, OLD.ssl_enable, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS cargo_names_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, cargo, cload, history, audit_by FROM cargo_names WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS cargo_names_ai AFTER INSERT ON cargo_names FOR EACH ROW INSERT INTO cargo_names_audit VALUES ('I', NOW(), NEW.sno, NEW.cargo, NEW.cload, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS cargo_names_au AFTER UPDATE ON cargo_names FOR EACH ROW INSERT INTO cargo_names_audit VALUES ('U', NOW(), NEW.sno, NEW.cargo, NEW.cload, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS cargo_names_ad AFTER DELETE ON cargo_names FOR EACH ROW INSERT INTO cargo_names_audit VALUES ('D', NOW(), OLD.sno, OLD.cargo, OLD.cload, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS dimensions_category_master_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, width_from, width_to, length_from, length_to, permit_required, escort_veh_required, no_of_escor_veh, weight_ticket, letter_trafic_police, survey_route_report, advertisement, history, audit_by FROM dimensions_category_master WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS dimensions_category_master_ai AFTER INSERT ON dimensions_category_master FOR EACH ROW INSERT INTO dimensions_category_master_audit VALUES ('I', NOW(), NEW.sno, NEW.width_from, NEW.width_to, NEW.length_from, NEW.length_to, NEW.permit_required, NEW.escort_veh_required, NEW.no_of_escor_veh, NEW.weight_ticket, NEW.letter_trafic_police, NEW.survey_route_report, NEW.advertisement, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS dimensions_category_master_au AFTER UPDATE ON dimensions_category_master FOR EACH ROW INSERT INTO dimensions_category_master_audit VALUES ('U', NOW(), NEW.sno, NEW.width_from, NEW.width_to, NEW.length_from, NEW.length_to, NEW.permit_required, NEW.escort_veh_required, NEW.no_of_escor_veh, NEW.weight_ticket, NEW.letter_trafic_police, NEW.survey_route_report, NEW.advertisement, NEW.history, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS dimensions_category_master_ad AFTER DELETE ON dimensions_category_master FOR EACH ROW INSERT INTO dimensions_category_master_audit VALUES ('D', NOW(), OLD.sno, OLD.width_from, OLD.width_to, OLD.length_from, OLD.length_to, OLD.permit_required, OLD.escort_veh_required, OLD.no_of_escor_veh, OLD.weight_ticket, OLD.letter_trafic_police, OLD.survey_route_report, OLD.advertisement, OLD.history, OLD.audit_by);
CREATE TABLE IF NOT EXISTS overload_axle_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, over_charg_sno, over_weight_from, over_weight_to, currency_code, charge_amount, group1, group2, group3, group4, group5, group6, group7, group8, effective_date, audit_by FROM overload_axle WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS overload_axle_ai AFTER INSERT ON overload_axle FOR EACH ROW INSERT INTO overload_axle_audit VALUES ('I', NOW(), NEW.over_charg_sno, NEW.over_weight_from, NEW.over_weight_to, NEW.currency_code, NEW.charge_amount, NEW.group1, NEW.group2, NEW.group3, NEW.group4, NEW.group5, NEW.group6, NEW.group7, NEW.group8, NEW.effective_date, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS overload_axle_au AFTER UPDATE ON overload_axle FOR EACH ROW INSERT INTO overload_axle_audit VALUES ('U', NOW(), NEW.over_charg_sno, NEW.over_weight_from, NEW.over_weight_to, NEW.currency_code, NEW.charge_amount, NEW.group1, NEW.group2, NEW.group3, NEW.group4, NEW.group5, NEW.group6, NEW.group7, NEW.group8, NEW.effective_date, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS overload_axle_ad AFTER DELETE ON overload_axle FOR EACH ROW INSERT INTO overload_axle_audit VALUES ('D', NOW(), OLD.over_charg_sno, OLD.over_weight_from, OLD.over_weight_to, OLD.currency_code, OLD.charge_amount, OLD.group1, OLD.group2, OLD.group3, OLD.group4, OLD.group5, OLD.group6, OLD.group7, OLD.group8, OLD.effective_date, OLD.audit_by);
CREATE TABLE IF NOT EXISTS overload_gvm_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, over_gvm_charg_sno, over_weight_from, over_weight_to, currency_code, charge_amount, effective_date, audit_by FROM overload_gvm WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS overload_gvm_ai AFTER INSERT ON overload_gvm FOR EACH ROW INSERT INTO overload_gvm_audit VALUES ('I', NOW(), NEW.over_gvm_charg_sno, NEW.over_weight_from, NEW.over_weight_to, NEW.currency_code, NEW.charge_amount, NEW.effective_date, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS overload_gvm_au AFTER UPDATE ON overload_gvm FOR EACH ROW INSERT INTO overload_gvm_audit VALUES ('U', NOW(), NEW.over_gvm_charg_sno, NEW.over_weight_from, NEW.over_weight_to, NEW.currency_code, NEW.charge_amount, NEW.effective_date, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS overload_gvm_ad AFTER DELETE ON overload_gvm FOR EACH ROW INSERT INTO overload_gvm_audit VALUES ('D', NOW(), OLD.over_gvm_charg_sno, OLD.over_weight_from, OLD.over_weight_to, OLD.currency_code, OLD.charge_amount, OLD.effective_date, OLD.audit_by);
CREATE TABLE IF NOT EXISTS axle_master_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, gvm_cal_sno, configuration_type, axel_configuration, no_axels, total_gvm, audit_by FROM axle_master WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS axle_master_ai AFTER INSERT ON axle_master FOR EACH ROW INSERT INTO axle_master_audit VALUES ('I', NOW(), NEW.gvm_cal_sno, NEW.configuration_type, NEW.axel_configuration, NEW.no_axels, NEW.total_gvm, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS axle_master_au AFTER UPDATE ON axle_master FOR EACH ROW INSERT INTO axle_master_audit VALUES ('U', NOW(), NEW.gvm_cal_sno, NEW.configuration_type, NEW.axel_configuration, NEW.no_axels, NEW.total_gvm, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS axle_master_ad AFTER DELETE ON axle_master FOR EACH ROW INSERT INTO axle_master_audit VALUES ('D', NOW(), OLD.gvm_cal_sno, OLD.configuration_type, OLD.axel_configuration, OLD.no_axels, OLD.total_gvm, OLD.audit_by);
CREATE TABLE IF NOT EXISTS assign_user_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, assign_from, assign_to, from_date, to_date, assign_status, audit_by FROM assign_user WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS assign_user_ai AFTER INSERT ON assign_user FOR EACH ROW INSERT INTO assign_user_audit VALUES ('I', NOW(), NEW.sno, NEW.assign_from, NEW.assign_to, NEW.from_date, NEW.to_date, NEW.assign_status, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS assign_user_au AFTER UPDATE ON assign_user FOR EACH ROW INSERT INTO assign_user_audit VALUES ('U', NOW(), NEW.sno, NEW.assign_from, NEW.assign_to, NEW.from_date, NEW.to_date, NEW.assign_status, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS assign_user_ad AFTER DELETE ON assign_user FOR EACH ROW INSERT INTO assign_user_audit VALUES ('D', NOW(), OLD.sno, OLD.assign_from, OLD.assign_to, OLD.from_date, OLD.to_date, OLD.assign_status, OLD.audit_by);
CREATE TABLE IF NOT EXISTS permit_apply_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, application_no, permit_app_no, transporter_id, cargo_name, route_from, route_to, total_length, total_width, total_weight, status, audit_by FROM permit_apply WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS permit_apply_ai AFTER INSERT ON permit_apply FOR EACH ROW INSERT INTO permit_apply_audit VALUES ('I', NOW(), NEW.application_no, NEW.permit_app_no, NEW.transporter_id, NEW.cargo_name, NEW.route_from, NEW.route_to, NEW.total_length, NEW.total_width, NEW.total_weight, NEW.status, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_apply_au AFTER UPDATE ON permit_apply FOR EACH ROW INSERT INTO permit_apply_audit VALUES ('U', NOW(), NEW.application_no, NEW.permit_app_no, NEW.transporter_id, NEW.cargo_name, NEW.route_from, NEW.route_to, NEW.total_length, NEW.total_width, NEW.total_weight, NEW.status, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_apply_ad AFTER DELETE ON permit_apply FOR EACH ROW INSERT INTO permit_apply_audit VALUES ('D', NOW(), OLD.application_no, OLD.permit_app_no, OLD.transporter_id, OLD.cargo_name, OLD.route_from, OLD.route_to, OLD.total_length, OLD.total_width, OLD.total_weight, OLD.status, OLD.audit_by);
CREATE TABLE IF NOT EXISTS permit_invoice_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, sno, permit_app_no, permit_fee, surcharge_fee, total_fee, submit_date, expired_date, control_no, status, audit_by FROM permit_invoice WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS permit_invoice_ai AFTER INSERT ON permit_invoice FOR EACH ROW INSERT INTO permit_invoice_audit VALUES ('I', NOW(), NEW.sno, NEW.permit_app_no, NEW.permit_fee, NEW.surcharge_fee, NEW.total_fee, NEW.submit_date, NEW.expired_date, NEW.control_no, NEW.status, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_invoice_au AFTER UPDATE ON permit_invoice FOR EACH ROW INSERT INTO permit_invoice_audit VALUES ('U', NOW(), NEW.sno, NEW.permit_app_no, NEW.permit_fee, NEW.surcharge_fee, NEW.total_fee, NEW.submit_date, NEW.expired_date, NEW.control_no, NEW.status, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS permit_invoice_ad AFTER DELETE ON permit_invoice FOR EACH ROW INSERT INTO permit_invoice_audit VALUES ('D', NOW(), OLD.sno, OLD.permit_app_no, OLD.permit_fee, OLD.surcharge_fee, OLD.total_fee, OLD.submit_date, OLD.expired_date, OLD.control_no, OLD.status, OLD.audit_by);
CREATE TABLE IF NOT EXISTS payment_table_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, payment_sno, application_no, payment_trans_no, receipt_no, payment_date, control_num, amount, payment_type, pay_name, status, audit_by FROM payment_table WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS payment_table_ai AFTER INSERT ON payment_table FOR EACH ROW INSERT INTO payment_table_audit VALUES ('I', NOW(), NEW.payment_sno, NEW.application_no, NEW.payment_trans_no, NEW.receipt_no, NEW.payment_date, NEW.control_num, NEW.amount, NEW.payment_type, NEW.pay_name, NEW.status, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS payment_table_au AFTER UPDATE ON payment_table FOR EACH ROW INSERT INTO payment_table_audit VALUES ('U', NOW(), NEW.payment_sno, NEW.application_no, NEW.payment_trans_no, NEW.receipt_no, NEW.payment_date, NEW.control_num, NEW.amount, NEW.payment_type, NEW.pay_name, NEW.status, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS payment_table_ad AFTER DELETE ON payment_table FOR EACH ROW INSERT INTO payment_table_audit VALUES ('D', NOW(), OLD.payment_sno, OLD.application_no, OLD.payment_trans_no, OLD.receipt_no, OLD.payment_date, OLD.control_num, OLD.amount, OLD.payment_type, OLD.pay_name, OLD.status, OLD.audit_by);
CREATE TABLE IF NOT EXISTS transporter_reg_audit AS SELECT 'I' AS status_flag, NOW() AS changed_on, transporter_id, trans_comp_reg_no, transporter_name, transporter_type, contact_person, email_id, mobile_number, city, country, t_status, audit_by FROM transporter_reg WHERE 1 = 0;
CREATE TRIGGER IF NOT EXISTS transporter_reg_ai AFTER INSERT ON transporter_reg FOR EACH ROW INSERT INTO transporter_reg_audit VALUES ('I', NOW(), NEW.transporter_id, NEW.trans_comp_reg_no, NEW.transporter_name, NEW.transporter_type, NEW.contact_person, NEW.email_id, NEW.mobile_number, NEW.city, NEW.country, NEW.t_status, NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS transporter_reg_au AFTER UPDATE ON transporter_reg FOR EACH ROW INSERT INTO transporter_reg_audit SELECT 'U', NOW(), NEW.transporter_id, NEW.trans_comp_reg_no, NEW.transporter_name, NEW.transporter_type, NEW.contact_person, NEW.email_id, NEW.mobile_number, NEW.city, NEW.country, NEW.t_status, NEW.audit_by FROM DUAL WHERE NOT (OLD.trans_comp_reg_no <=> NEW.trans_comp_reg_no AND OLD.transporter_name <=> NEW.transporter_name AND OLD.transporter_type <=> NEW.transporter_type AND OLD.contact_person <=> NEW.contact_person AND OLD.email_id <=> NEW.email_id AND OLD.mobile_number <=> NEW.mobile_number AND OLD.city <=> NEW.city AND OLD.country <=> NEW.country AND OLD.t_status <=> NEW.t_status AND OLD.audit_by <=> NEW.audit_by);
CREATE TRIGGER IF NOT EXISTS transporter_reg_ad AFTER DELETE ON transporter_reg FOR EACH ROW INSERT INTO transporter_reg_audit VALUES ('D', NOW(), OLD.transporter_id, OLD.trans_comp_reg_no, OLD.transporter_name, OLD.transporter_type, OLD.contact_person, OLD.email_id, OLD.mobile_number, OLD.city, OLD.country, OLD.t_status, OLD.audit_by);
