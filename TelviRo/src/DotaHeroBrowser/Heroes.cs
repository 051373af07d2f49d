using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DotaHeroBrowser
{
    /// <summary>
    /// Main window with one panel of hero buttons per faction and a group box showing the chosen
    /// hero's builds. Every hero button shares ButtonHero_Click and contextMenuStrip1.
    /// </summary>
    public class Heroes : Form
    {
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private ButtonHero buttonHero36;
        private ButtonHero buttonHero48;
        private ButtonHero buttonHero25;
        private ButtonHero buttonHero35;
        private ButtonHero buttonHero20;
        private ButtonHero buttonHero26;
        private ButtonHero buttonHero37;
        private ButtonHero buttonHero34;
        private ButtonHero buttonHero47;
        private ButtonHero buttonHero27;
        private ButtonHero buttonHero12;
        private ButtonHero buttonHero33;
        private ButtonHero buttonHero38;
        private ButtonHero buttonHero28;
        private ButtonHero buttonHero13;
        private ButtonHero buttonHero32;
        private ButtonHero buttonHero46;
        private ButtonHero buttonHero29;
        private ButtonHero buttonHero19;
        private ButtonHero buttonHero31;
        private ButtonHero buttonHero39;
        private ButtonHero buttonHero30;
        private ButtonHero buttonHero11;
        private ButtonHero buttonHero45;
        private ButtonHero buttonHero14;
        private ButtonHero buttonHero40;
        private ButtonHero buttonHero1;
        private ButtonHero buttonHero44;
        private ButtonHero buttonHero18;
        private ButtonHero buttonHero41;
        private ButtonHero buttonHero43;
        private ButtonHero buttonHero15;
        private ButtonHero buttonHero42;
        private ButtonHero buttonHero10;
        private ButtonHero buttonHero17;
        private ButtonHero buttonHero2;
        private ButtonHero buttonHero16;
        private ButtonHero buttonHero6;
        private ButtonHero buttonHero9;
        private ButtonHero buttonHero5;
        private ButtonHero buttonHero3;
        private ButtonHero buttonHero7;
        private ButtonHero buttonHero8;
        private ButtonHero buttonHero4;
        private System.Windows.Forms.Panel panel2;
        private ButtonHero buttonHero49;
        private ButtonHero buttonHero70;
        private ButtonHero buttonHero92;
        private ButtonHero buttonHero84;
        private ButtonHero buttonHero77;
        private ButtonHero buttonHero80;
        private ButtonHero buttonHero60;
        private ButtonHero buttonHero57;
        private ButtonHero buttonHero72;
        private ButtonHero buttonHero51;
        private ButtonHero buttonHero73;
        private ButtonHero buttonHero89;
        private ButtonHero buttonHero78;
        private ButtonHero buttonHero76;
        private ButtonHero buttonHero87;
        private ButtonHero buttonHero94;
        private ButtonHero buttonHero62;
        private ButtonHero buttonHero52;
        private ButtonHero buttonHero83;
        private ButtonHero buttonHero79;
        private ButtonHero buttonHero68;
        private ButtonHero buttonHero54;
        private ButtonHero buttonHero67;
        private ButtonHero buttonHero86;
        private ButtonHero buttonHero85;
        private ButtonHero buttonHero63;
        private ButtonHero buttonHero66;
        private ButtonHero buttonHero81;
        private ButtonHero buttonHero74;
        private ButtonHero buttonHero56;
        private ButtonHero buttonHero65;
        private ButtonHero buttonHero58;
        private ButtonHero buttonHero59;
        private ButtonHero buttonHero90;
        private ButtonHero buttonHero64;
        private ButtonHero buttonHero71;
        private ButtonHero buttonHero61;
        private ButtonHero buttonHero55;
        private ButtonHero buttonHero88;
        private ButtonHero buttonHero75;
        private ButtonHero buttonHero82;
        private ButtonHero buttonHero91;
        private ButtonHero buttonHero69;
        private ButtonHero buttonHero50;
        private ButtonHero buttonHero93;
        private ButtonHero buttonHero53;
        private System.Windows.Forms.GroupBox GBHeroInfo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private ButtonHero buttonHeroGB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem abouToolStripMenuItem;
        private ButtonHero buttonHero21;

        private Hero hero;
        private Image backImage;
        private int startX;
        private int startY;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Heroes));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.GBHeroInfo = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listView2 = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.abouToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonHeroGB = new ButtonHero();
            this.buttonHero49 = new ButtonHero();
            this.buttonHero70 = new ButtonHero();
            this.buttonHero92 = new ButtonHero();
            this.buttonHero84 = new ButtonHero();
            this.buttonHero60 = new ButtonHero();
            this.buttonHero77 = new ButtonHero();
            this.buttonHero80 = new ButtonHero();
            this.buttonHero57 = new ButtonHero();
            this.buttonHero72 = new ButtonHero();
            this.buttonHero73 = new ButtonHero();
            this.buttonHero59 = new ButtonHero();
            this.buttonHero89 = new ButtonHero();
            this.buttonHero58 = new ButtonHero();
            this.buttonHero51 = new ButtonHero();
            this.buttonHero55 = new ButtonHero();
            this.buttonHero53 = new ButtonHero();
            this.buttonHero56 = new ButtonHero();
            this.buttonHero78 = new ButtonHero();
            this.buttonHero76 = new ButtonHero();
            this.buttonHero87 = new ButtonHero();
            this.buttonHero54 = new ButtonHero();
            this.buttonHero50 = new ButtonHero();
            this.buttonHero94 = new ButtonHero();
            this.buttonHero62 = new ButtonHero();
            this.buttonHero52 = new ButtonHero();
            this.buttonHero83 = new ButtonHero();
            this.buttonHero79 = new ButtonHero();
            this.buttonHero68 = new ButtonHero();
            this.buttonHero67 = new ButtonHero();
            this.buttonHero86 = new ButtonHero();
            this.buttonHero85 = new ButtonHero();
            this.buttonHero63 = new ButtonHero();
            this.buttonHero66 = new ButtonHero();
            this.buttonHero81 = new ButtonHero();
            this.buttonHero74 = new ButtonHero();
            this.buttonHero65 = new ButtonHero();
            this.buttonHero90 = new ButtonHero();
            this.buttonHero64 = new ButtonHero();
            this.buttonHero71 = new ButtonHero();
            this.buttonHero61 = new ButtonHero();
            this.buttonHero88 = new ButtonHero();
            this.buttonHero75 = new ButtonHero();
            this.buttonHero82 = new ButtonHero();
            this.buttonHero91 = new ButtonHero();
            this.buttonHero69 = new ButtonHero();
            this.buttonHero93 = new ButtonHero();
            this.buttonHero21 = new ButtonHero();
            this.buttonHero36 = new ButtonHero();
            this.buttonHero48 = new ButtonHero();
            this.buttonHero25 = new ButtonHero();
            this.buttonHero35 = new ButtonHero();
            this.buttonHero20 = new ButtonHero();
            this.buttonHero26 = new ButtonHero();
            this.buttonHero37 = new ButtonHero();
            this.buttonHero34 = new ButtonHero();
            this.buttonHero47 = new ButtonHero();
            this.buttonHero27 = new ButtonHero();
            this.buttonHero12 = new ButtonHero();
            this.buttonHero33 = new ButtonHero();
            this.buttonHero38 = new ButtonHero();
            this.buttonHero28 = new ButtonHero();
            this.buttonHero13 = new ButtonHero();
            this.buttonHero32 = new ButtonHero();
            this.buttonHero46 = new ButtonHero();
            this.buttonHero29 = new ButtonHero();
            this.buttonHero19 = new ButtonHero();
            this.buttonHero31 = new ButtonHero();
            this.buttonHero39 = new ButtonHero();
            this.buttonHero30 = new ButtonHero();
            this.buttonHero11 = new ButtonHero();
            this.buttonHero45 = new ButtonHero();
            this.buttonHero14 = new ButtonHero();
            this.buttonHero40 = new ButtonHero();
            this.buttonHero1 = new ButtonHero();
            this.buttonHero44 = new ButtonHero();
            this.buttonHero18 = new ButtonHero();
            this.buttonHero41 = new ButtonHero();
            this.buttonHero43 = new ButtonHero();
            this.buttonHero15 = new ButtonHero();
            this.buttonHero42 = new ButtonHero();
            this.buttonHero10 = new ButtonHero();
            this.buttonHero17 = new ButtonHero();
            this.buttonHero2 = new ButtonHero();
            this.buttonHero16 = new ButtonHero();
            this.buttonHero6 = new ButtonHero();
            this.buttonHero9 = new ButtonHero();
            this.buttonHero5 = new ButtonHero();
            this.buttonHero3 = new ButtonHero();
            this.buttonHero7 = new ButtonHero();
            this.buttonHero8 = new ButtonHero();
            this.buttonHero4 = new ButtonHero();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.GBHeroInfo.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(104, 26);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.buttonHero21);
            this.panel1.Controls.Add(this.buttonHero36);
            this.panel1.Controls.Add(this.buttonHero48);
            this.panel1.Controls.Add(this.buttonHero25);
            this.panel1.Controls.Add(this.buttonHero35);
            this.panel1.Controls.Add(this.buttonHero20);
            this.panel1.Controls.Add(this.buttonHero26);
            this.panel1.Controls.Add(this.buttonHero37);
            this.panel1.Controls.Add(this.buttonHero34);
            this.panel1.Controls.Add(this.buttonHero47);
            this.panel1.Controls.Add(this.buttonHero27);
            this.panel1.Controls.Add(this.buttonHero12);
            this.panel1.Controls.Add(this.buttonHero33);
            this.panel1.Controls.Add(this.buttonHero38);
            this.panel1.Controls.Add(this.buttonHero28);
            this.panel1.Controls.Add(this.buttonHero13);
            this.panel1.Controls.Add(this.buttonHero32);
            this.panel1.Controls.Add(this.buttonHero46);
            this.panel1.Controls.Add(this.buttonHero29);
            this.panel1.Controls.Add(this.buttonHero19);
            this.panel1.Controls.Add(this.buttonHero31);
            this.panel1.Controls.Add(this.buttonHero39);
            this.panel1.Controls.Add(this.buttonHero30);
            this.panel1.Controls.Add(this.buttonHero11);
            this.panel1.Controls.Add(this.buttonHero45);
            this.panel1.Controls.Add(this.buttonHero14);
            this.panel1.Controls.Add(this.buttonHero40);
            this.panel1.Controls.Add(this.buttonHero1);
            this.panel1.Controls.Add(this.buttonHero44);
            this.panel1.Controls.Add(this.buttonHero18);
            this.panel1.Controls.Add(this.buttonHero41);
            this.panel1.Controls.Add(this.buttonHero43);
            this.panel1.Controls.Add(this.buttonHero15);
            this.panel1.Controls.Add(this.buttonHero42);
            this.panel1.Controls.Add(this.buttonHero10);
            this.panel1.Controls.Add(this.buttonHero17);
            this.panel1.Controls.Add(this.buttonHero2);
            this.panel1.Controls.Add(this.buttonHero16);
            this.panel1.Controls.Add(this.buttonHero6);
            this.panel1.Controls.Add(this.buttonHero9);
            this.panel1.Controls.Add(this.buttonHero5);
            this.panel1.Controls.Add(this.buttonHero3);
            this.panel1.Controls.Add(this.buttonHero7);
            this.panel1.Controls.Add(this.buttonHero8);
            this.panel1.Controls.Add(this.buttonHero4);
            this.panel1.Location = new System.Drawing.Point(6, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(503, 433);
            this.panel1.TabIndex = 22;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.buttonHero49);
            this.panel2.Controls.Add(this.buttonHero70);
            this.panel2.Controls.Add(this.buttonHero92);
            this.panel2.Controls.Add(this.buttonHero84);
            this.panel2.Controls.Add(this.buttonHero60);
            this.panel2.Controls.Add(this.buttonHero77);
            this.panel2.Controls.Add(this.buttonHero80);
            this.panel2.Controls.Add(this.buttonHero57);
            this.panel2.Controls.Add(this.buttonHero72);
            this.panel2.Controls.Add(this.buttonHero73);
            this.panel2.Controls.Add(this.buttonHero59);
            this.panel2.Controls.Add(this.buttonHero89);
            this.panel2.Controls.Add(this.buttonHero58);
            this.panel2.Controls.Add(this.buttonHero51);
            this.panel2.Controls.Add(this.buttonHero55);
            this.panel2.Controls.Add(this.buttonHero53);
            this.panel2.Controls.Add(this.buttonHero56);
            this.panel2.Controls.Add(this.buttonHero78);
            this.panel2.Controls.Add(this.buttonHero76);
            this.panel2.Controls.Add(this.buttonHero87);
            this.panel2.Controls.Add(this.buttonHero54);
            this.panel2.Controls.Add(this.buttonHero50);
            this.panel2.Controls.Add(this.buttonHero94);
            this.panel2.Controls.Add(this.buttonHero62);
            this.panel2.Controls.Add(this.buttonHero52);
            this.panel2.Controls.Add(this.buttonHero83);
            this.panel2.Controls.Add(this.buttonHero79);
            this.panel2.Controls.Add(this.buttonHero68);
            this.panel2.Controls.Add(this.buttonHero67);
            this.panel2.Controls.Add(this.buttonHero86);
            this.panel2.Controls.Add(this.buttonHero85);
            this.panel2.Controls.Add(this.buttonHero63);
            this.panel2.Controls.Add(this.buttonHero66);
            this.panel2.Controls.Add(this.buttonHero81);
            this.panel2.Controls.Add(this.buttonHero74);
            this.panel2.Controls.Add(this.buttonHero65);
            this.panel2.Controls.Add(this.buttonHero90);
            this.panel2.Controls.Add(this.buttonHero64);
            this.panel2.Controls.Add(this.buttonHero71);
            this.panel2.Controls.Add(this.buttonHero61);
            this.panel2.Controls.Add(this.buttonHero88);
            this.panel2.Controls.Add(this.buttonHero75);
            this.panel2.Controls.Add(this.buttonHero82);
            this.panel2.Controls.Add(this.buttonHero91);
            this.panel2.Controls.Add(this.buttonHero69);
            this.panel2.Controls.Add(this.buttonHero93);
            this.panel2.Location = new System.Drawing.Point(510, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(503, 433);
            this.panel2.TabIndex = 39;
            // 
            // GBHeroInfo
            // 
            this.GBHeroInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GBHeroInfo.BackColor = System.Drawing.Color.Transparent;
            this.GBHeroInfo.Controls.Add(this.label4);
            this.GBHeroInfo.Controls.Add(this.label2);
            this.GBHeroInfo.Controls.Add(this.listView2);
            this.GBHeroInfo.Controls.Add(this.label3);
            this.GBHeroInfo.Controls.Add(this.comboBox1);
            this.GBHeroInfo.Controls.Add(this.listView1);
            this.GBHeroInfo.Controls.Add(this.buttonHeroGB);
            this.GBHeroInfo.Controls.Add(this.label1);
            this.GBHeroInfo.Controls.Add(this.richTextBox1);
            this.GBHeroInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.GBHeroInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.GBHeroInfo.Location = new System.Drawing.Point(6, 479);
            this.GBHeroInfo.Name = "GBHeroInfo";
            this.GBHeroInfo.Size = new System.Drawing.Size(1007, 243);
            this.GBHeroInfo.TabIndex = 40;
            this.GBHeroInfo.TabStop = false;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(9, 59);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 16);
            this.label4.TabIndex = 52;
            this.label4.Text = "Item Build:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(489, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 16);
            this.label2.TabIndex = 51;
            this.label2.Text = "Skill Build";
            // 
            // listView2
            // 
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8});
            this.listView2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.listView2.GridLines = true;
            this.listView2.Location = new System.Drawing.Point(492, 49);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(167, 188);
            this.listView2.TabIndex = 50;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "#";
            this.columnHeader7.Width = 32;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Skill Name";
            this.columnHeader8.Width = 129;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(662, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 16);
            this.label3.TabIndex = 48;
            this.label3.Text = "Comments:";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(281, 48);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(206, 24);
            this.comboBox1.TabIndex = 39;
            this.comboBox1.DropDownClosed += new System.EventHandler(this.comboBox1_DropDownClosed);
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader1});
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(12, 78);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(475, 159);
            this.listView1.TabIndex = 23;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Name";
            this.columnHeader5.Width = 195;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Cost";
            this.columnHeader6.Width = 86;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Comment";
            this.columnHeader1.Width = 163;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(216, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 16);
            this.label1.TabIndex = 18;
            this.label1.Text = "Build by:";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.BackColor = System.Drawing.Color.White;
            this.richTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.richTextBox1.Location = new System.Drawing.Point(668, 54);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.richTextBox1.Size = new System.Drawing.Size(333, 189);
            this.richTextBox1.TabIndex = 49;
            this.richTextBox1.Text = "";
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1016, 24);
            this.menuStrip1.TabIndex = 41;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.abouToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // abouToolStripMenuItem
            // 
            this.abouToolStripMenuItem.Name = "abouToolStripMenuItem";
            this.abouToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.abouToolStripMenuItem.Text = "About";
            this.abouToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // buttonHeroGB
            // 
            this.buttonHeroGB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHeroGB.BackgroundImage")));
            this.buttonHeroGB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHeroGB.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHeroGB.HeroName = null;
            this.buttonHeroGB.HeroSide = null;
            this.buttonHeroGB.Location = new System.Drawing.Point(12, 0);
            this.buttonHeroGB.Name = "buttonHeroGB";
            this.buttonHeroGB.Size = new System.Drawing.Size(48, 48);
            this.buttonHeroGB.TabIndex = 38;
            this.buttonHeroGB.UseVisualStyleBackColor = true;
            this.buttonHeroGB.Visible = false;
            // 
            // buttonHero49
            // 
            this.buttonHero49.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero49.BackgroundImage")));
            this.buttonHero49.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero49.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero49.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero49.HeroName = "Terrorblade, the Soul Keeper";
            this.buttonHero49.HeroSide = "Scourge";
            this.buttonHero49.Location = new System.Drawing.Point(36, 243);
            this.buttonHero49.Name = "buttonHero49";
            this.buttonHero49.Size = new System.Drawing.Size(48, 48);
            this.buttonHero49.TabIndex = 26;
            this.buttonHero49.UseVisualStyleBackColor = true;
            this.buttonHero49.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero70
            // 
            this.buttonHero70.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero70.BackgroundImage")));
            this.buttonHero70.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero70.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero70.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero70.HeroName = "Mogul Kahn, the Axe";
            this.buttonHero70.HeroSide = "Scourge";
            this.buttonHero70.Location = new System.Drawing.Point(315, 158);
            this.buttonHero70.Name = "buttonHero70";
            this.buttonHero70.Size = new System.Drawing.Size(48, 48);
            this.buttonHero70.TabIndex = 35;
            this.buttonHero70.UseVisualStyleBackColor = true;
            this.buttonHero70.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero92
            // 
            this.buttonHero92.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero92.BackgroundImage")));
            this.buttonHero92.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero92.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero92.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero92.HeroName = "Dirge, the Undying";
            this.buttonHero92.HeroSide = "Scourge";
            this.buttonHero92.Location = new System.Drawing.Point(419, 297);
            this.buttonHero92.Name = "buttonHero92";
            this.buttonHero92.Size = new System.Drawing.Size(48, 48);
            this.buttonHero92.TabIndex = 33;
            this.buttonHero92.UseVisualStyleBackColor = true;
            this.buttonHero92.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero84
            // 
            this.buttonHero84.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero84.BackgroundImage")));
            this.buttonHero84.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero84.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero84.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero84.HeroName = "N'aix, the Lifestealer";
            this.buttonHero84.HeroSide = "Scourge";
            this.buttonHero84.Location = new System.Drawing.Point(192, 158);
            this.buttonHero84.Name = "buttonHero84";
            this.buttonHero84.Size = new System.Drawing.Size(48, 48);
            this.buttonHero84.TabIndex = 37;
            this.buttonHero84.UseVisualStyleBackColor = true;
            this.buttonHero84.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero60
            // 
            this.buttonHero60.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero60.BackgroundImage")));
            this.buttonHero60.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero60.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero60.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero60.HeroName = "Mortred, the Phantom Assassin";
            this.buttonHero60.HeroSide = "Scourge";
            this.buttonHero60.Location = new System.Drawing.Point(192, 351);
            this.buttonHero60.Name = "buttonHero60";
            this.buttonHero60.Size = new System.Drawing.Size(48, 48);
            this.buttonHero60.TabIndex = 37;
            this.buttonHero60.UseVisualStyleBackColor = true;
            this.buttonHero60.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero77
            // 
            this.buttonHero77.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero77.BackgroundImage")));
            this.buttonHero77.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero77.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero77.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero77.HeroName = "Anub'arak, the Nerubian Assassin";
            this.buttonHero77.HeroSide = "Scourge";
            this.buttonHero77.Location = new System.Drawing.Point(36, 104);
            this.buttonHero77.Name = "buttonHero77";
            this.buttonHero77.Size = new System.Drawing.Size(48, 48);
            this.buttonHero77.TabIndex = 30;
            this.buttonHero77.UseVisualStyleBackColor = true;
            this.buttonHero77.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero80
            // 
            this.buttonHero80.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero80.BackgroundImage")));
            this.buttonHero80.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero80.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero80.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero80.HeroName = "Clinkz, the Bone Fletcher";
            this.buttonHero80.HeroSide = "Scourge";
            this.buttonHero80.Location = new System.Drawing.Point(192, 104);
            this.buttonHero80.Name = "buttonHero80";
            this.buttonHero80.Size = new System.Drawing.Size(48, 48);
            this.buttonHero80.TabIndex = 33;
            this.buttonHero80.UseVisualStyleBackColor = true;
            this.buttonHero80.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero57
            // 
            this.buttonHero57.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero57.BackgroundImage")));
            this.buttonHero57.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero57.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero57.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero57.HeroName = "Nessaj, the Chaos Knight";
            this.buttonHero57.HeroSide = "Scourge";
            this.buttonHero57.Location = new System.Drawing.Point(36, 351);
            this.buttonHero57.Name = "buttonHero57";
            this.buttonHero57.Size = new System.Drawing.Size(48, 48);
            this.buttonHero57.TabIndex = 34;
            this.buttonHero57.UseVisualStyleBackColor = true;
            this.buttonHero57.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero72
            // 
            this.buttonHero72.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero72.BackgroundImage")));
            this.buttonHero72.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero72.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero72.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero72.HeroName = "Abaddon, the Lord of Avernus";
            this.buttonHero72.HeroSide = "Scourge";
            this.buttonHero72.Location = new System.Drawing.Point(419, 158);
            this.buttonHero72.Name = "buttonHero72";
            this.buttonHero72.Size = new System.Drawing.Size(48, 48);
            this.buttonHero72.TabIndex = 37;
            this.buttonHero72.UseVisualStyleBackColor = true;
            this.buttonHero72.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero73
            // 
            this.buttonHero73.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero73.BackgroundImage")));
            this.buttonHero73.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero73.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero73.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero73.HeroName = "Medusa, the Gorgon";
            this.buttonHero73.HeroSide = "Scourge";
            this.buttonHero73.Location = new System.Drawing.Point(36, 50);
            this.buttonHero73.Name = "buttonHero73";
            this.buttonHero73.Size = new System.Drawing.Size(48, 48);
            this.buttonHero73.TabIndex = 26;
            this.buttonHero73.UseVisualStyleBackColor = true;
            this.buttonHero73.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero59
            // 
            this.buttonHero59.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero59.BackgroundImage")));
            this.buttonHero59.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero59.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero59.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero59.HeroName = "Black Arachnia, the Broodmother";
            this.buttonHero59.HeroSide = "Scourge";
            this.buttonHero59.Location = new System.Drawing.Point(140, 351);
            this.buttonHero59.Name = "buttonHero59";
            this.buttonHero59.Size = new System.Drawing.Size(48, 48);
            this.buttonHero59.TabIndex = 36;
            this.buttonHero59.UseVisualStyleBackColor = true;
            this.buttonHero59.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero89
            // 
            this.buttonHero89.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero89.BackgroundImage")));
            this.buttonHero89.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero89.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero89.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero89.HeroName = "Meepo, the Geomancer";
            this.buttonHero89.HeroSide = "Scourge";
            this.buttonHero89.Location = new System.Drawing.Point(263, 297);
            this.buttonHero89.Name = "buttonHero89";
            this.buttonHero89.Size = new System.Drawing.Size(48, 48);
            this.buttonHero89.TabIndex = 30;
            this.buttonHero89.UseVisualStyleBackColor = true;
            this.buttonHero89.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero58
            // 
            this.buttonHero58.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero58.BackgroundImage")));
            this.buttonHero58.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero58.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero58.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero58.HeroName = "Banehallow, the Lycanthrope";
            this.buttonHero58.HeroSide = "Scourge";
            this.buttonHero58.Location = new System.Drawing.Point(88, 351);
            this.buttonHero58.Name = "buttonHero58";
            this.buttonHero58.Size = new System.Drawing.Size(48, 48);
            this.buttonHero58.TabIndex = 35;
            this.buttonHero58.UseVisualStyleBackColor = true;
            this.buttonHero58.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero51
            // 
            this.buttonHero51.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero51.BackgroundImage")));
            this.buttonHero51.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero51.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero51.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero51.HeroName = "Kel'Thuzad, the Lich";
            this.buttonHero51.HeroSide = "Scourge";
            this.buttonHero51.Location = new System.Drawing.Point(140, 243);
            this.buttonHero51.Name = "buttonHero51";
            this.buttonHero51.Size = new System.Drawing.Size(48, 48);
            this.buttonHero51.TabIndex = 28;
            this.buttonHero51.UseVisualStyleBackColor = true;
            this.buttonHero51.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero55
            // 
            this.buttonHero55.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero55.BackgroundImage")));
            this.buttonHero55.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero55.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero55.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero55.HeroName = "Magnus, the Magnataur";
            this.buttonHero55.HeroSide = "Scourge";
            this.buttonHero55.Location = new System.Drawing.Point(140, 297);
            this.buttonHero55.Name = "buttonHero55";
            this.buttonHero55.Size = new System.Drawing.Size(48, 48);
            this.buttonHero55.TabIndex = 32;
            this.buttonHero55.UseVisualStyleBackColor = true;
            this.buttonHero55.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero53
            // 
            this.buttonHero53.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero53.BackgroundImage")));
            this.buttonHero53.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero53.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero53.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero53.HeroName = "Lion, the Demon Witch";
            this.buttonHero53.HeroSide = "Scourge";
            this.buttonHero53.Location = new System.Drawing.Point(36, 297);
            this.buttonHero53.Name = "buttonHero53";
            this.buttonHero53.Size = new System.Drawing.Size(48, 48);
            this.buttonHero53.TabIndex = 30;
            this.buttonHero53.UseVisualStyleBackColor = true;
            this.buttonHero53.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero56
            // 
            this.buttonHero56.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero56.BackgroundImage")));
            this.buttonHero56.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero56.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero56.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero56.HeroName = "Visage, the Necro'lic";
            this.buttonHero56.HeroSide = "Scourge";
            this.buttonHero56.Location = new System.Drawing.Point(192, 297);
            this.buttonHero56.Name = "buttonHero56";
            this.buttonHero56.Size = new System.Drawing.Size(48, 48);
            this.buttonHero56.TabIndex = 33;
            this.buttonHero56.UseVisualStyleBackColor = true;
            this.buttonHero56.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero78
            // 
            this.buttonHero78.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero78.BackgroundImage")));
            this.buttonHero78.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero78.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero78.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero78.HeroName = "Slardar, the Slithereen Guard";
            this.buttonHero78.HeroSide = "Scourge";
            this.buttonHero78.Location = new System.Drawing.Point(88, 104);
            this.buttonHero78.Name = "buttonHero78";
            this.buttonHero78.Size = new System.Drawing.Size(48, 48);
            this.buttonHero78.TabIndex = 31;
            this.buttonHero78.UseVisualStyleBackColor = true;
            this.buttonHero78.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero76
            // 
            this.buttonHero76.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero76.BackgroundImage")));
            this.buttonHero76.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero76.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero76.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero76.HeroName = "Lucifer, the Doom Bringer";
            this.buttonHero76.HeroSide = "Scourge";
            this.buttonHero76.Location = new System.Drawing.Point(192, 50);
            this.buttonHero76.Name = "buttonHero76";
            this.buttonHero76.Size = new System.Drawing.Size(48, 48);
            this.buttonHero76.TabIndex = 29;
            this.buttonHero76.UseVisualStyleBackColor = true;
            this.buttonHero76.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero87
            // 
            this.buttonHero87.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero87.BackgroundImage")));
            this.buttonHero87.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero87.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero87.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero87.HeroName = "Harbinger, the Obsidian Destroyer";
            this.buttonHero87.HeroSide = "Scourge";
            this.buttonHero87.Location = new System.Drawing.Point(367, 243);
            this.buttonHero87.Name = "buttonHero87";
            this.buttonHero87.Size = new System.Drawing.Size(48, 48);
            this.buttonHero87.TabIndex = 28;
            this.buttonHero87.UseVisualStyleBackColor = true;
            this.buttonHero87.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero54
            // 
            this.buttonHero54.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero54.BackgroundImage")));
            this.buttonHero54.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero54.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero54.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero54.HeroName = "Lesale Deathbringer, the Venomancer";
            this.buttonHero54.HeroSide = "Scourge";
            this.buttonHero54.Location = new System.Drawing.Point(88, 297);
            this.buttonHero54.Name = "buttonHero54";
            this.buttonHero54.Size = new System.Drawing.Size(48, 48);
            this.buttonHero54.TabIndex = 31;
            this.buttonHero54.UseVisualStyleBackColor = true;
            this.buttonHero54.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero50
            // 
            this.buttonHero50.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero50.BackgroundImage")));
            this.buttonHero50.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero50.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero50.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero50.HeroName = "Leshrac the Malicious, the Tormented Soul";
            this.buttonHero50.HeroSide = "Scourge";
            this.buttonHero50.Location = new System.Drawing.Point(88, 243);
            this.buttonHero50.Name = "buttonHero50";
            this.buttonHero50.Size = new System.Drawing.Size(48, 48);
            this.buttonHero50.TabIndex = 27;
            this.buttonHero50.UseVisualStyleBackColor = true;
            this.buttonHero50.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero94
            // 
            this.buttonHero94.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero94.BackgroundImage")));
            this.buttonHero94.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero94.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero94.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero94.HeroName = "Kael, the Invoker";
            this.buttonHero94.HeroSide = "Scourge";
            this.buttonHero94.Location = new System.Drawing.Point(315, 351);
            this.buttonHero94.Name = "buttonHero94";
            this.buttonHero94.Size = new System.Drawing.Size(48, 48);
            this.buttonHero94.TabIndex = 35;
            this.buttonHero94.UseVisualStyleBackColor = true;
            this.buttonHero94.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero62
            // 
            this.buttonHero62.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero62.BackgroundImage")));
            this.buttonHero62.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero62.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero62.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero62.HeroName = "Leviathan, the Tidehunter";
            this.buttonHero62.HeroSide = "Scourge";
            this.buttonHero62.Location = new System.Drawing.Point(315, 50);
            this.buttonHero62.Name = "buttonHero62";
            this.buttonHero62.Size = new System.Drawing.Size(48, 48);
            this.buttonHero62.TabIndex = 27;
            this.buttonHero62.UseVisualStyleBackColor = true;
            this.buttonHero62.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero52
            // 
            this.buttonHero52.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero52.BackgroundImage")));
            this.buttonHero52.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero52.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero52.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero52.HeroName = "Krobelus, the Death Prophet";
            this.buttonHero52.HeroSide = "Scourge";
            this.buttonHero52.Location = new System.Drawing.Point(192, 243);
            this.buttonHero52.Name = "buttonHero52";
            this.buttonHero52.Size = new System.Drawing.Size(48, 48);
            this.buttonHero52.TabIndex = 29;
            this.buttonHero52.UseVisualStyleBackColor = true;
            this.buttonHero52.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero83
            // 
            this.buttonHero83.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero83.BackgroundImage")));
            this.buttonHero83.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero83.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero83.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero83.HeroName = "Razor, the Lightning Revenant";
            this.buttonHero83.HeroSide = "Scourge";
            this.buttonHero83.Location = new System.Drawing.Point(140, 158);
            this.buttonHero83.Name = "buttonHero83";
            this.buttonHero83.Size = new System.Drawing.Size(48, 48);
            this.buttonHero83.TabIndex = 36;
            this.buttonHero83.UseVisualStyleBackColor = true;
            this.buttonHero83.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero79
            // 
            this.buttonHero79.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero79.BackgroundImage")));
            this.buttonHero79.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero79.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero79.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero79.HeroName = "Akasha, the Queen of Pain";
            this.buttonHero79.HeroSide = "Scourge";
            this.buttonHero79.Location = new System.Drawing.Point(140, 104);
            this.buttonHero79.Name = "buttonHero79";
            this.buttonHero79.Size = new System.Drawing.Size(48, 48);
            this.buttonHero79.TabIndex = 32;
            this.buttonHero79.UseVisualStyleBackColor = true;
            this.buttonHero79.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero68
            // 
            this.buttonHero68.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero68.BackgroundImage")));
            this.buttonHero68.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero68.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero68.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero68.HeroName = "Nevermore, the Shadow Fiend";
            this.buttonHero68.HeroSide = "Scourge";
            this.buttonHero68.Location = new System.Drawing.Point(419, 104);
            this.buttonHero68.Name = "buttonHero68";
            this.buttonHero68.Size = new System.Drawing.Size(48, 48);
            this.buttonHero68.TabIndex = 33;
            this.buttonHero68.UseVisualStyleBackColor = true;
            this.buttonHero68.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero67
            // 
            this.buttonHero67.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero67.BackgroundImage")));
            this.buttonHero67.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero67.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero67.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero67.HeroName = "Anub'seran, the Nerubian Weaver";
            this.buttonHero67.HeroSide = "Scourge";
            this.buttonHero67.Location = new System.Drawing.Point(367, 104);
            this.buttonHero67.Name = "buttonHero67";
            this.buttonHero67.Size = new System.Drawing.Size(48, 48);
            this.buttonHero67.TabIndex = 32;
            this.buttonHero67.UseVisualStyleBackColor = true;
            this.buttonHero67.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero86
            // 
            this.buttonHero86.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero86.BackgroundImage")));
            this.buttonHero86.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero86.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero86.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero86.HeroName = "Vol'Jin, the Witch Doctor";
            this.buttonHero86.HeroSide = "Scourge";
            this.buttonHero86.Location = new System.Drawing.Point(315, 243);
            this.buttonHero86.Name = "buttonHero86";
            this.buttonHero86.Size = new System.Drawing.Size(48, 48);
            this.buttonHero86.TabIndex = 27;
            this.buttonHero86.UseVisualStyleBackColor = true;
            this.buttonHero86.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero85
            // 
            this.buttonHero85.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero85.BackgroundImage")));
            this.buttonHero85.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero85.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero85.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero85.HeroName = "Mercurial, the Spectre";
            this.buttonHero85.HeroSide = "Scourge";
            this.buttonHero85.Location = new System.Drawing.Point(263, 243);
            this.buttonHero85.Name = "buttonHero85";
            this.buttonHero85.Size = new System.Drawing.Size(48, 48);
            this.buttonHero85.TabIndex = 26;
            this.buttonHero85.UseVisualStyleBackColor = true;
            this.buttonHero85.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero63
            // 
            this.buttonHero63.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero63.BackgroundImage")));
            this.buttonHero63.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero63.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero63.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero63.HeroName = "Atropos, the Bane Elemental";
            this.buttonHero63.HeroSide = "Scourge";
            this.buttonHero63.Location = new System.Drawing.Point(367, 50);
            this.buttonHero63.Name = "buttonHero63";
            this.buttonHero63.Size = new System.Drawing.Size(48, 48);
            this.buttonHero63.TabIndex = 28;
            this.buttonHero63.UseVisualStyleBackColor = true;
            this.buttonHero63.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero66
            // 
            this.buttonHero66.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero66.BackgroundImage")));
            this.buttonHero66.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero66.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero66.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero66.HeroName = "Barathrum, the Spiritbreaker";
            this.buttonHero66.HeroSide = "Scourge";
            this.buttonHero66.Location = new System.Drawing.Point(315, 104);
            this.buttonHero66.Name = "buttonHero66";
            this.buttonHero66.Size = new System.Drawing.Size(48, 48);
            this.buttonHero66.TabIndex = 31;
            this.buttonHero66.UseVisualStyleBackColor = true;
            this.buttonHero66.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero81
            // 
            this.buttonHero81.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero81.BackgroundImage")));
            this.buttonHero81.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero81.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero81.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero81.HeroName = "Darkterror, the Faceless Void";
            this.buttonHero81.HeroSide = "Scourge";
            this.buttonHero81.Location = new System.Drawing.Point(36, 158);
            this.buttonHero81.Name = "buttonHero81";
            this.buttonHero81.Size = new System.Drawing.Size(48, 48);
            this.buttonHero81.TabIndex = 34;
            this.buttonHero81.UseVisualStyleBackColor = true;
            this.buttonHero81.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero74
            // 
            this.buttonHero74.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero74.BackgroundImage")));
            this.buttonHero74.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero74.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero74.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero74.HeroName = "Balanar, the Night Stalker";
            this.buttonHero74.HeroSide = "Scourge";
            this.buttonHero74.Location = new System.Drawing.Point(88, 50);
            this.buttonHero74.Name = "buttonHero74";
            this.buttonHero74.Size = new System.Drawing.Size(48, 48);
            this.buttonHero74.TabIndex = 27;
            this.buttonHero74.UseVisualStyleBackColor = true;
            this.buttonHero74.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero65
            // 
            this.buttonHero65.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero65.BackgroundImage")));
            this.buttonHero65.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero65.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero65.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero65.HeroName = "Pudge, the Butcher";
            this.buttonHero65.HeroSide = "Scourge";
            this.buttonHero65.Location = new System.Drawing.Point(263, 104);
            this.buttonHero65.Name = "buttonHero65";
            this.buttonHero65.Size = new System.Drawing.Size(48, 48);
            this.buttonHero65.TabIndex = 30;
            this.buttonHero65.UseVisualStyleBackColor = true;
            this.buttonHero65.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero90
            // 
            this.buttonHero90.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero90.BackgroundImage")));
            this.buttonHero90.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero90.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero90.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero90.HeroName = "Dazzle, the Shadow Priest";
            this.buttonHero90.HeroSide = "Scourge";
            this.buttonHero90.Location = new System.Drawing.Point(315, 297);
            this.buttonHero90.Name = "buttonHero90";
            this.buttonHero90.Size = new System.Drawing.Size(48, 48);
            this.buttonHero90.TabIndex = 31;
            this.buttonHero90.UseVisualStyleBackColor = true;
            this.buttonHero90.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero64
            // 
            this.buttonHero64.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero64.BackgroundImage")));
            this.buttonHero64.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero64.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero64.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero64.HeroName = "Rotund'jere, the Necrolyte";
            this.buttonHero64.HeroSide = "Scourge";
            this.buttonHero64.Location = new System.Drawing.Point(419, 50);
            this.buttonHero64.Name = "buttonHero64";
            this.buttonHero64.Size = new System.Drawing.Size(48, 48);
            this.buttonHero64.TabIndex = 29;
            this.buttonHero64.UseVisualStyleBackColor = true;
            this.buttonHero64.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero71
            // 
            this.buttonHero71.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero71.BackgroundImage")));
            this.buttonHero71.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero71.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero71.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero71.HeroName = "Strygwyr, the Bloodseeker";
            this.buttonHero71.HeroSide = "Scourge";
            this.buttonHero71.Location = new System.Drawing.Point(367, 158);
            this.buttonHero71.Name = "buttonHero71";
            this.buttonHero71.Size = new System.Drawing.Size(48, 48);
            this.buttonHero71.TabIndex = 36;
            this.buttonHero71.UseVisualStyleBackColor = true;
            this.buttonHero71.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero61
            // 
            this.buttonHero61.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero61.BackgroundImage")));
            this.buttonHero61.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero61.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero61.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero61.HeroName = "Pugna, the Oblivion";
            this.buttonHero61.HeroSide = "Scourge";
            this.buttonHero61.Location = new System.Drawing.Point(263, 50);
            this.buttonHero61.Name = "buttonHero61";
            this.buttonHero61.Size = new System.Drawing.Size(48, 48);
            this.buttonHero61.TabIndex = 26;
            this.buttonHero61.UseVisualStyleBackColor = true;
            this.buttonHero61.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero88
            // 
            this.buttonHero88.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero88.BackgroundImage")));
            this.buttonHero88.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero88.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero88.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero88.HeroName = "Demnok Lannik, the Warlock";
            this.buttonHero88.HeroSide = "Scourge";
            this.buttonHero88.Location = new System.Drawing.Point(419, 243);
            this.buttonHero88.Name = "buttonHero88";
            this.buttonHero88.Size = new System.Drawing.Size(48, 48);
            this.buttonHero88.TabIndex = 29;
            this.buttonHero88.UseVisualStyleBackColor = true;
            this.buttonHero88.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero75
            // 
            this.buttonHero75.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero75.BackgroundImage")));
            this.buttonHero75.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero75.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero75.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero75.HeroName = "King Leoric, the Skeleton King";
            this.buttonHero75.HeroSide = "Scourge";
            this.buttonHero75.Location = new System.Drawing.Point(140, 50);
            this.buttonHero75.Name = "buttonHero75";
            this.buttonHero75.Size = new System.Drawing.Size(48, 48);
            this.buttonHero75.TabIndex = 28;
            this.buttonHero75.UseVisualStyleBackColor = true;
            this.buttonHero75.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero82
            // 
            this.buttonHero82.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero82.BackgroundImage")));
            this.buttonHero82.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero82.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero82.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero82.HeroName = "Viper, the Netherdrake";
            this.buttonHero82.HeroSide = "Scourge";
            this.buttonHero82.Location = new System.Drawing.Point(88, 158);
            this.buttonHero82.Name = "buttonHero82";
            this.buttonHero82.Size = new System.Drawing.Size(48, 48);
            this.buttonHero82.TabIndex = 35;
            this.buttonHero82.UseVisualStyleBackColor = true;
            this.buttonHero82.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero91
            // 
            this.buttonHero91.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero91.BackgroundImage")));
            this.buttonHero91.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero91.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero91.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero91.HeroName = "Azgalor, the Pit Lord";
            this.buttonHero91.HeroSide = "Scourge";
            this.buttonHero91.Location = new System.Drawing.Point(367, 297);
            this.buttonHero91.Name = "buttonHero91";
            this.buttonHero91.Size = new System.Drawing.Size(48, 48);
            this.buttonHero91.TabIndex = 32;
            this.buttonHero91.UseVisualStyleBackColor = true;
            this.buttonHero91.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero69
            // 
            this.buttonHero69.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero69.BackgroundImage")));
            this.buttonHero69.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero69.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero69.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero69.HeroName = "Crixalis, the Sand King";
            this.buttonHero69.HeroSide = "Scourge";
            this.buttonHero69.Location = new System.Drawing.Point(263, 158);
            this.buttonHero69.Name = "buttonHero69";
            this.buttonHero69.Size = new System.Drawing.Size(48, 48);
            this.buttonHero69.TabIndex = 34;
            this.buttonHero69.UseVisualStyleBackColor = true;
            this.buttonHero69.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero93
            // 
            this.buttonHero93.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero93.BackgroundImage")));
            this.buttonHero93.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero93.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero93.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero93.HeroName = "Ish'kafel, the Dark Seer";
            this.buttonHero93.HeroSide = "Scourge";
            this.buttonHero93.Location = new System.Drawing.Point(263, 351);
            this.buttonHero93.Name = "buttonHero93";
            this.buttonHero93.Size = new System.Drawing.Size(48, 48);
            this.buttonHero93.TabIndex = 34;
            this.buttonHero93.UseVisualStyleBackColor = true;
            this.buttonHero93.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero21
            // 
            this.buttonHero21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero21.BackgroundImage")));
            this.buttonHero21.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero21.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero21.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero21.HeroName = "Rattletrap, the Clocwerk Goblin";
            this.buttonHero21.HeroSide = "Sentinel";
            this.buttonHero21.Location = new System.Drawing.Point(262, 351);
            this.buttonHero21.Name = "buttonHero21";
            this.buttonHero21.Size = new System.Drawing.Size(48, 48);
            this.buttonHero21.TabIndex = 38;
            this.buttonHero21.UseVisualStyleBackColor = true;
            this.buttonHero21.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero36
            // 
            this.buttonHero36.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero36.BackgroundImage")));
            this.buttonHero36.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero36.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero36.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero36.HeroName = "Chen, the Holy Knight";
            this.buttonHero36.HeroSide = "Sentinel";
            this.buttonHero36.Location = new System.Drawing.Point(418, 158);
            this.buttonHero36.Name = "buttonHero36";
            this.buttonHero36.Size = new System.Drawing.Size(48, 48);
            this.buttonHero36.TabIndex = 37;
            this.buttonHero36.UseVisualStyleBackColor = true;
            this.buttonHero36.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero48
            // 
            this.buttonHero48.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero48.BackgroundImage")));
            this.buttonHero48.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero48.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero48.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero48.HeroName = "Purist Thunderwrath, the Omniknight";
            this.buttonHero48.HeroSide = "Sentinel";
            this.buttonHero48.Location = new System.Drawing.Point(193, 351);
            this.buttonHero48.Name = "buttonHero48";
            this.buttonHero48.Size = new System.Drawing.Size(48, 48);
            this.buttonHero48.TabIndex = 37;
            this.buttonHero48.UseVisualStyleBackColor = true;
            this.buttonHero48.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero25
            // 
            this.buttonHero25.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero25.BackgroundImage")));
            this.buttonHero25.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero25.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero25.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero25.HeroName = "Nortrom, the Silencer";
            this.buttonHero25.HeroSide = "Sentinel";
            this.buttonHero25.Location = new System.Drawing.Point(262, 50);
            this.buttonHero25.Name = "buttonHero25";
            this.buttonHero25.Size = new System.Drawing.Size(48, 48);
            this.buttonHero25.TabIndex = 26;
            this.buttonHero25.UseVisualStyleBackColor = true;
            this.buttonHero25.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero35
            // 
            this.buttonHero35.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero35.BackgroundImage")));
            this.buttonHero35.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero35.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero35.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero35.HeroName = "Squee and Spleen, the Goblin Techies";
            this.buttonHero35.HeroSide = "Sentinel";
            this.buttonHero35.Location = new System.Drawing.Point(366, 158);
            this.buttonHero35.Name = "buttonHero35";
            this.buttonHero35.Size = new System.Drawing.Size(48, 48);
            this.buttonHero35.TabIndex = 36;
            this.buttonHero35.UseVisualStyleBackColor = true;
            this.buttonHero35.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero20
            // 
            this.buttonHero20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero20.BackgroundImage")));
            this.buttonHero20.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero20.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero20.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero20.HeroName = "Puck, the Faerie Dragon";
            this.buttonHero20.HeroSide = "Sentinel";
            this.buttonHero20.Location = new System.Drawing.Point(417, 297);
            this.buttonHero20.Name = "buttonHero20";
            this.buttonHero20.Size = new System.Drawing.Size(48, 48);
            this.buttonHero20.TabIndex = 33;
            this.buttonHero20.UseVisualStyleBackColor = true;
            this.buttonHero20.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero26
            // 
            this.buttonHero26.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero26.BackgroundImage")));
            this.buttonHero26.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero26.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero26.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero26.HeroName = "Rooftrellen, the Treant Protector";
            this.buttonHero26.HeroSide = "Sentinel";
            this.buttonHero26.Location = new System.Drawing.Point(314, 50);
            this.buttonHero26.Name = "buttonHero26";
            this.buttonHero26.Size = new System.Drawing.Size(48, 48);
            this.buttonHero26.TabIndex = 27;
            this.buttonHero26.UseVisualStyleBackColor = true;
            this.buttonHero26.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero37
            // 
            this.buttonHero37.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero37.BackgroundImage")));
            this.buttonHero37.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero37.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero37.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero37.HeroName = "Luna Moonfang, the Moon Rider";
            this.buttonHero37.HeroSide = "Sentinel";
            this.buttonHero37.Location = new System.Drawing.Point(37, 243);
            this.buttonHero37.Name = "buttonHero37";
            this.buttonHero37.Size = new System.Drawing.Size(48, 48);
            this.buttonHero37.TabIndex = 26;
            this.buttonHero37.UseVisualStyleBackColor = true;
            this.buttonHero37.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero34
            // 
            this.buttonHero34.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero34.BackgroundImage")));
            this.buttonHero34.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero34.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero34.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero34.HeroName = "Tiny, the Stone Giant";
            this.buttonHero34.HeroSide = "Sentinel";
            this.buttonHero34.Location = new System.Drawing.Point(314, 158);
            this.buttonHero34.Name = "buttonHero34";
            this.buttonHero34.Size = new System.Drawing.Size(48, 48);
            this.buttonHero34.TabIndex = 35;
            this.buttonHero34.UseVisualStyleBackColor = true;
            this.buttonHero34.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero47
            // 
            this.buttonHero47.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero47.BackgroundImage")));
            this.buttonHero47.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero47.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero47.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero47.HeroName = "Traxex, the Drow Ranger";
            this.buttonHero47.HeroSide = "Sentinel";
            this.buttonHero47.Location = new System.Drawing.Point(141, 351);
            this.buttonHero47.Name = "buttonHero47";
            this.buttonHero47.Size = new System.Drawing.Size(48, 48);
            this.buttonHero47.TabIndex = 36;
            this.buttonHero47.UseVisualStyleBackColor = true;
            this.buttonHero47.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero27
            // 
            this.buttonHero27.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero27.BackgroundImage")));
            this.buttonHero27.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero27.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero27.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero27.HeroName = "Darchrow, the Enigma";
            this.buttonHero27.HeroSide = "Sentinel";
            this.buttonHero27.Location = new System.Drawing.Point(366, 50);
            this.buttonHero27.Name = "buttonHero27";
            this.buttonHero27.Size = new System.Drawing.Size(48, 48);
            this.buttonHero27.TabIndex = 28;
            this.buttonHero27.UseVisualStyleBackColor = true;
            this.buttonHero27.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero12
            // 
            this.buttonHero12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero12.BackgroundImage")));
            this.buttonHero12.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero12.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero12.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero12.HeroName = "Yurnero, the Juggernaut";
            this.buttonHero12.HeroSide = "Sentinel";
            this.buttonHero12.Location = new System.Drawing.Point(193, 158);
            this.buttonHero12.Name = "buttonHero12";
            this.buttonHero12.Size = new System.Drawing.Size(48, 48);
            this.buttonHero12.TabIndex = 35;
            this.buttonHero12.UseVisualStyleBackColor = true;
            this.buttonHero12.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero33
            // 
            this.buttonHero33.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero33.BackgroundImage")));
            this.buttonHero33.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero33.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero33.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero33.HeroName = "Azwraith, the Phantom Lancer";
            this.buttonHero33.HeroSide = "Sentinel";
            this.buttonHero33.Location = new System.Drawing.Point(261, 158);
            this.buttonHero33.Name = "buttonHero33";
            this.buttonHero33.Size = new System.Drawing.Size(48, 48);
            this.buttonHero33.TabIndex = 34;
            this.buttonHero33.UseVisualStyleBackColor = true;
            this.buttonHero33.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero38
            // 
            this.buttonHero38.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero38.BackgroundImage")));
            this.buttonHero38.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero38.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero38.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero38.HeroName = "Kardel Sharpeye, the Dwarven Sniper";
            this.buttonHero38.HeroSide = "Sentinel";
            this.buttonHero38.Location = new System.Drawing.Point(89, 243);
            this.buttonHero38.Name = "buttonHero38";
            this.buttonHero38.Size = new System.Drawing.Size(48, 48);
            this.buttonHero38.TabIndex = 27;
            this.buttonHero38.UseVisualStyleBackColor = true;
            this.buttonHero38.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero28
            // 
            this.buttonHero28.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero28.BackgroundImage")));
            this.buttonHero28.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero28.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero28.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero28.HeroName = "Ezalor, the Keeper of the Light";
            this.buttonHero28.HeroSide = "Sentinel";
            this.buttonHero28.Location = new System.Drawing.Point(418, 50);
            this.buttonHero28.Name = "buttonHero28";
            this.buttonHero28.Size = new System.Drawing.Size(48, 48);
            this.buttonHero28.TabIndex = 29;
            this.buttonHero28.UseVisualStyleBackColor = true;
            this.buttonHero28.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero13
            // 
            this.buttonHero13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero13.BackgroundImage")));
            this.buttonHero13.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero13.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero13.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero13.HeroName = "Rexxar, the Beastmaster";
            this.buttonHero13.HeroSide = "Sentinel";
            this.buttonHero13.Location = new System.Drawing.Point(261, 243);
            this.buttonHero13.Name = "buttonHero13";
            this.buttonHero13.Size = new System.Drawing.Size(48, 48);
            this.buttonHero13.TabIndex = 26;
            this.buttonHero13.UseVisualStyleBackColor = true;
            this.buttonHero13.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero32
            // 
            this.buttonHero32.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero32.BackgroundImage")));
            this.buttonHero32.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero32.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero32.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero32.HeroName = "Furion, the Prophet";
            this.buttonHero32.HeroSide = "Sentinel";
            this.buttonHero32.Location = new System.Drawing.Point(418, 104);
            this.buttonHero32.Name = "buttonHero32";
            this.buttonHero32.Size = new System.Drawing.Size(48, 48);
            this.buttonHero32.TabIndex = 33;
            this.buttonHero32.UseVisualStyleBackColor = true;
            this.buttonHero32.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero46
            // 
            this.buttonHero46.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero46.BackgroundImage")));
            this.buttonHero46.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero46.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero46.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero46.HeroName = "Magina, the Anti-Mage";
            this.buttonHero46.HeroSide = "Sentinel";
            this.buttonHero46.Location = new System.Drawing.Point(89, 351);
            this.buttonHero46.Name = "buttonHero46";
            this.buttonHero46.Size = new System.Drawing.Size(48, 48);
            this.buttonHero46.TabIndex = 35;
            this.buttonHero46.UseVisualStyleBackColor = true;
            this.buttonHero46.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero29
            // 
            this.buttonHero29.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero29.BackgroundImage")));
            this.buttonHero29.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero29.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero29.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero29.HeroName = "Ulfsaar, the Ursa Warrior";
            this.buttonHero29.HeroSide = "Sentinel";
            this.buttonHero29.Location = new System.Drawing.Point(262, 104);
            this.buttonHero29.Name = "buttonHero29";
            this.buttonHero29.Size = new System.Drawing.Size(48, 48);
            this.buttonHero29.TabIndex = 30;
            this.buttonHero29.UseVisualStyleBackColor = true;
            this.buttonHero29.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero19
            // 
            this.buttonHero19.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero19.BackgroundImage")));
            this.buttonHero19.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero19.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero19.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero19.HeroName = "Lanaya, the Templar Assassin";
            this.buttonHero19.HeroSide = "Sentinel";
            this.buttonHero19.Location = new System.Drawing.Point(365, 297);
            this.buttonHero19.Name = "buttonHero19";
            this.buttonHero19.Size = new System.Drawing.Size(48, 48);
            this.buttonHero19.TabIndex = 32;
            this.buttonHero19.UseVisualStyleBackColor = true;
            this.buttonHero19.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero31
            // 
            this.buttonHero31.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero31.BackgroundImage")));
            this.buttonHero31.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero31.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero31.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero31.HeroName = "Boush, the Tinker";
            this.buttonHero31.HeroSide = "Sentinel";
            this.buttonHero31.Location = new System.Drawing.Point(366, 104);
            this.buttonHero31.Name = "buttonHero31";
            this.buttonHero31.Size = new System.Drawing.Size(48, 48);
            this.buttonHero31.TabIndex = 32;
            this.buttonHero31.UseVisualStyleBackColor = true;
            this.buttonHero31.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero39
            // 
            this.buttonHero39.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero39.BackgroundImage")));
            this.buttonHero39.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero39.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero39.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero39.HeroName = "Jah'rakal, the Troll Warlord";
            this.buttonHero39.HeroSide = "Sentinel";
            this.buttonHero39.Location = new System.Drawing.Point(141, 243);
            this.buttonHero39.Name = "buttonHero39";
            this.buttonHero39.Size = new System.Drawing.Size(48, 48);
            this.buttonHero39.TabIndex = 28;
            this.buttonHero39.UseVisualStyleBackColor = true;
            this.buttonHero39.MouseMove += new System.Windows.Forms.MouseEventHandler(this.buttonHero39_MouseMove);
            this.buttonHero39.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero30
            // 
            this.buttonHero30.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero30.BackgroundImage")));
            this.buttonHero30.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero30.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero30.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero30.HeroName = "Aggron Stonebreaker, the Ogre Magi";
            this.buttonHero30.HeroSide = "Sentinel";
            this.buttonHero30.Location = new System.Drawing.Point(314, 104);
            this.buttonHero30.Name = "buttonHero30";
            this.buttonHero30.Size = new System.Drawing.Size(48, 48);
            this.buttonHero30.TabIndex = 31;
            this.buttonHero30.UseVisualStyleBackColor = true;
            this.buttonHero30.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero11
            // 
            this.buttonHero11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero11.BackgroundImage")));
            this.buttonHero11.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero11.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero11.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero11.HeroName = "Lina Inverse, the Slayer";
            this.buttonHero11.HeroSide = "Sentinel";
            this.buttonHero11.Location = new System.Drawing.Point(141, 158);
            this.buttonHero11.Name = "buttonHero11";
            this.buttonHero11.Size = new System.Drawing.Size(48, 48);
            this.buttonHero11.TabIndex = 34;
            this.buttonHero11.UseVisualStyleBackColor = true;
            this.buttonHero11.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero45
            // 
            this.buttonHero45.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero45.BackgroundImage")));
            this.buttonHero45.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero45.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero45.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero45.HeroName = "Knight Davion, the Dragon Knight";
            this.buttonHero45.HeroSide = "Sentinel";
            this.buttonHero45.Location = new System.Drawing.Point(37, 351);
            this.buttonHero45.Name = "buttonHero45";
            this.buttonHero45.Size = new System.Drawing.Size(48, 48);
            this.buttonHero45.TabIndex = 34;
            this.buttonHero45.UseVisualStyleBackColor = true;
            this.buttonHero45.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero14
            // 
            this.buttonHero14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero14.BackgroundImage")));
            this.buttonHero14.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero14.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero14.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero14.HeroName = "Jakiro, the Twin Head Dragon";
            this.buttonHero14.HeroSide = "Sentinel";
            this.buttonHero14.Location = new System.Drawing.Point(313, 243);
            this.buttonHero14.Name = "buttonHero14";
            this.buttonHero14.Size = new System.Drawing.Size(48, 48);
            this.buttonHero14.TabIndex = 27;
            this.buttonHero14.UseVisualStyleBackColor = true;
            this.buttonHero14.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero40
            // 
            this.buttonHero40.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero40.BackgroundImage")));
            this.buttonHero40.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero40.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero40.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero40.HeroName = "Rhasta, the Shadow Shaman";
            this.buttonHero40.HeroSide = "Sentinel";
            this.buttonHero40.Location = new System.Drawing.Point(193, 243);
            this.buttonHero40.Name = "buttonHero40";
            this.buttonHero40.Size = new System.Drawing.Size(48, 48);
            this.buttonHero40.TabIndex = 29;
            this.buttonHero40.UseVisualStyleBackColor = true;
            this.buttonHero40.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero1
            // 
            this.buttonHero1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero1.BackgroundImage")));
            this.buttonHero1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero1.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero1.HeroName = "Shandelzare Silkwood, the Vengeful Spirit";
            this.buttonHero1.HeroSide = "Sentinel";
            this.buttonHero1.Location = new System.Drawing.Point(37, 50);
            this.buttonHero1.Name = "buttonHero1";
            this.buttonHero1.Size = new System.Drawing.Size(48, 48);
            this.buttonHero1.TabIndex = 24;
            this.buttonHero1.UseVisualStyleBackColor = true;
            this.buttonHero1.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero44
            // 
            this.buttonHero44.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero44.BackgroundImage")));
            this.buttonHero44.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero44.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero44.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero44.HeroName = "Gondar, the Bounty Hunter";
            this.buttonHero44.HeroSide = "Sentinel";
            this.buttonHero44.Location = new System.Drawing.Point(193, 297);
            this.buttonHero44.Name = "buttonHero44";
            this.buttonHero44.Size = new System.Drawing.Size(48, 48);
            this.buttonHero44.TabIndex = 33;
            this.buttonHero44.UseVisualStyleBackColor = true;
            this.buttonHero44.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero18
            // 
            this.buttonHero18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero18.BackgroundImage")));
            this.buttonHero18.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero18.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero18.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero18.HeroName = "Huskar, the Sacred Warrior";
            this.buttonHero18.HeroSide = "Sentinel";
            this.buttonHero18.Location = new System.Drawing.Point(313, 297);
            this.buttonHero18.Name = "buttonHero18";
            this.buttonHero18.Size = new System.Drawing.Size(48, 48);
            this.buttonHero18.TabIndex = 31;
            this.buttonHero18.UseVisualStyleBackColor = true;
            this.buttonHero18.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero41
            // 
            this.buttonHero41.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero41.BackgroundImage")));
            this.buttonHero41.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero41.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero41.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero41.HeroName = "Rigwarl, the Bristleback";
            this.buttonHero41.HeroSide = "Sentinel";
            this.buttonHero41.Location = new System.Drawing.Point(37, 297);
            this.buttonHero41.Name = "buttonHero41";
            this.buttonHero41.Size = new System.Drawing.Size(48, 48);
            this.buttonHero41.TabIndex = 30;
            this.buttonHero41.UseVisualStyleBackColor = true;
            this.buttonHero41.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero43
            // 
            this.buttonHero43.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero43.BackgroundImage")));
            this.buttonHero43.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero43.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero43.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero43.HeroName = "Bradwarden, the Centaur Warchief";
            this.buttonHero43.HeroSide = "Sentinel";
            this.buttonHero43.Location = new System.Drawing.Point(141, 297);
            this.buttonHero43.Name = "buttonHero43";
            this.buttonHero43.Size = new System.Drawing.Size(48, 48);
            this.buttonHero43.TabIndex = 32;
            this.buttonHero43.UseVisualStyleBackColor = true;
            this.buttonHero43.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero15
            // 
            this.buttonHero15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero15.BackgroundImage")));
            this.buttonHero15.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero15.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero15.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero15.HeroName = "Razzil Darkbrew, the Alchemist";
            this.buttonHero15.HeroSide = "Sentinel";
            this.buttonHero15.Location = new System.Drawing.Point(365, 243);
            this.buttonHero15.Name = "buttonHero15";
            this.buttonHero15.Size = new System.Drawing.Size(48, 48);
            this.buttonHero15.TabIndex = 28;
            this.buttonHero15.UseVisualStyleBackColor = true;
            this.buttonHero15.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero42
            // 
            this.buttonHero42.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero42.BackgroundImage")));
            this.buttonHero42.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero42.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero42.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero42.HeroName = "Mangix, the Pandaren Brewmaster";
            this.buttonHero42.HeroSide = "Sentinel";
            this.buttonHero42.Location = new System.Drawing.Point(89, 297);
            this.buttonHero42.Name = "buttonHero42";
            this.buttonHero42.Size = new System.Drawing.Size(48, 48);
            this.buttonHero42.TabIndex = 31;
            this.buttonHero42.UseVisualStyleBackColor = true;
            this.buttonHero42.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero10
            // 
            this.buttonHero10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero10.BackgroundImage")));
            this.buttonHero10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero10.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero10.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero10.HeroName = "Syllabear, the Lone Druid";
            this.buttonHero10.HeroSide = "Sentinel";
            this.buttonHero10.Location = new System.Drawing.Point(89, 158);
            this.buttonHero10.Name = "buttonHero10";
            this.buttonHero10.Size = new System.Drawing.Size(48, 48);
            this.buttonHero10.TabIndex = 33;
            this.buttonHero10.UseVisualStyleBackColor = true;
            this.buttonHero10.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero17
            // 
            this.buttonHero17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero17.BackgroundImage")));
            this.buttonHero17.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero17.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero17.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero17.HeroName = "Raijin Thunderkeg, the Storm Spirit";
            this.buttonHero17.HeroSide = "Sentinel";
            this.buttonHero17.Location = new System.Drawing.Point(261, 297);
            this.buttonHero17.Name = "buttonHero17";
            this.buttonHero17.Size = new System.Drawing.Size(48, 48);
            this.buttonHero17.TabIndex = 30;
            this.buttonHero17.UseVisualStyleBackColor = true;
            this.buttonHero17.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero2
            // 
            this.buttonHero2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero2.BackgroundImage")));
            this.buttonHero2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero2.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero2.HeroName = "Zeus, the Lord of Olympia";
            this.buttonHero2.HeroSide = "Sentinel";
            this.buttonHero2.Location = new System.Drawing.Point(89, 50);
            this.buttonHero2.Name = "buttonHero2";
            this.buttonHero2.Size = new System.Drawing.Size(48, 48);
            this.buttonHero2.TabIndex = 25;
            this.buttonHero2.UseVisualStyleBackColor = true;
            this.buttonHero2.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero16
            // 
            this.buttonHero16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero16.BackgroundImage")));
            this.buttonHero16.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero16.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero16.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero16.HeroName = "Mirana Nightshade, the Priestess of the Moon";
            this.buttonHero16.HeroSide = "Sentinel";
            this.buttonHero16.Location = new System.Drawing.Point(417, 243);
            this.buttonHero16.Name = "buttonHero16";
            this.buttonHero16.Size = new System.Drawing.Size(48, 48);
            this.buttonHero16.TabIndex = 29;
            this.buttonHero16.UseVisualStyleBackColor = true;
            this.buttonHero16.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero6
            // 
            this.buttonHero6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero6.BackgroundImage")));
            this.buttonHero6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero6.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero6.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero6.HeroName = "Sven, the Rogueknight";
            this.buttonHero6.HeroSide = "Sentinel";
            this.buttonHero6.Location = new System.Drawing.Point(89, 104);
            this.buttonHero6.Name = "buttonHero6";
            this.buttonHero6.Size = new System.Drawing.Size(48, 48);
            this.buttonHero6.TabIndex = 29;
            this.buttonHero6.UseVisualStyleBackColor = true;
            this.buttonHero6.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero9
            // 
            this.buttonHero9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero9.BackgroundImage")));
            this.buttonHero9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero9.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero9.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero9.HeroName = "Rikimaru, the Stealth Assassin";
            this.buttonHero9.HeroSide = "Sentinel";
            this.buttonHero9.Location = new System.Drawing.Point(37, 158);
            this.buttonHero9.Name = "buttonHero9";
            this.buttonHero9.Size = new System.Drawing.Size(48, 48);
            this.buttonHero9.TabIndex = 32;
            this.buttonHero9.UseVisualStyleBackColor = true;
            this.buttonHero9.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero5
            // 
            this.buttonHero5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero5.BackgroundImage")));
            this.buttonHero5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero5.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero5.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero5.HeroName = "Rylai Crestfall, the Crystal Maiden";
            this.buttonHero5.HeroSide = "Sentinel";
            this.buttonHero5.Location = new System.Drawing.Point(37, 104);
            this.buttonHero5.Name = "buttonHero5";
            this.buttonHero5.Size = new System.Drawing.Size(48, 48);
            this.buttonHero5.TabIndex = 28;
            this.buttonHero5.UseVisualStyleBackColor = true;
            this.buttonHero5.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero3
            // 
            this.buttonHero3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero3.BackgroundImage")));
            this.buttonHero3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero3.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero3.HeroName = "Aiushtha, the Enchantress";
            this.buttonHero3.HeroSide = "Sentinel";
            this.buttonHero3.Location = new System.Drawing.Point(141, 50);
            this.buttonHero3.Name = "buttonHero3";
            this.buttonHero3.Size = new System.Drawing.Size(48, 48);
            this.buttonHero3.TabIndex = 26;
            this.buttonHero3.UseVisualStyleBackColor = true;
            this.buttonHero3.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero7
            // 
            this.buttonHero7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero7.BackgroundImage")));
            this.buttonHero7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero7.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero7.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero7.HeroName = "Slithice, the Naga Siren";
            this.buttonHero7.HeroSide = "Sentinel";
            this.buttonHero7.Location = new System.Drawing.Point(141, 104);
            this.buttonHero7.Name = "buttonHero7";
            this.buttonHero7.Size = new System.Drawing.Size(48, 48);
            this.buttonHero7.TabIndex = 30;
            this.buttonHero7.UseVisualStyleBackColor = true;
            this.buttonHero7.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero8
            // 
            this.buttonHero8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero8.BackgroundImage")));
            this.buttonHero8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero8.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero8.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero8.HeroName = "Raigor Stonehoof, the Earthshaker";
            this.buttonHero8.HeroSide = "Sentinel";
            this.buttonHero8.Location = new System.Drawing.Point(193, 104);
            this.buttonHero8.Name = "buttonHero8";
            this.buttonHero8.Size = new System.Drawing.Size(48, 48);
            this.buttonHero8.TabIndex = 31;
            this.buttonHero8.UseVisualStyleBackColor = true;
            this.buttonHero8.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // buttonHero4
            // 
            this.buttonHero4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHero4.BackgroundImage")));
            this.buttonHero4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonHero4.ContextMenuStrip = this.contextMenuStrip1;
            this.buttonHero4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHero4.HeroName = "Morphling, the Morphling";
            this.buttonHero4.HeroSide = "Sentinel";
            this.buttonHero4.Location = new System.Drawing.Point(193, 50);
            this.buttonHero4.Name = "buttonHero4";
            this.buttonHero4.Size = new System.Drawing.Size(48, 48);
            this.buttonHero4.TabIndex = 27;
            this.buttonHero4.UseVisualStyleBackColor = true;
            this.buttonHero4.Click += new System.EventHandler(this.ButtonHero_Click);
            // 
            // Heroes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.GBHeroInfo);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Heroes";
            this.Text = "TelviRo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.GBHeroInfo.ResumeLayout(false);
            this.GBHeroInfo.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;

        public Heroes()
        {
            InitializeComponent();
            // Runs after InitializeComponent because listView1 must already exist.
            ProgramControl.getImages(listView1);
        }

        private void ButtonHero_Click(object sender, EventArgs e)
        {
            richTextBox1.Text = "";
            listView1.Items.Clear();
            listView2.Items.Clear();
            // A new Hero is built on every click. The Edit menu does not use this one; it rebuilds
            // hero from the button the menu was opened on.
            hero = new Hero((sender as ButtonHero).HeroName, (sender as ButtonHero).HeroSide);
            hero.checkFiles(comboBox1);
            // Guides are shown only if the combo box has a selection after checkFiles. Otherwise
            // the lists stay empty, since they were cleared above.
            if (comboBox1.SelectedItem != null)
            {
                hero.viewInfo(listView1, listView2, comboBox1.SelectedItem.ToString(), richTextBox1);
            }
            // The leading spaces move the caption right, clear of buttonHeroGB, which sits at the
            // group box's top left corner.
            GBHeroInfo.Text = "         " + (sender as ButtonHero).HeroName;
            buttonHeroGB.BackgroundImage = (sender as ButtonHero).BackgroundImage;
            buttonHeroGB.Visible = true;
            if (Object.Equals((sender as ButtonHero).HeroName, "Jah'rakal, the Troll Warlord"))
            {
                // The hot spot spans x 28–32 and y 20–24 in the button's own client coordinates.
                // startX and startY are updated only by MouseMove on buttonHero39, so they hold
                // the last cursor position seen over that button.
                Rectangle resulteIcon = new Rectangle(28, 20, 5, 5);
                if (resulteIcon.Contains(startX, startY))
                {
                    MessageBox.Show("DO NOT FEED THE TROLL", "Feed not allowed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void comboBox1_DropDownClosed(object sender, EventArgs e)
        {
            richTextBox1.Text = "";
            // comboBox1 is a drop-down list filled only through hero.checkFiles. A non-null
            // selection therefore means hero has already been set.
            if (comboBox1.SelectedItem != null)
            {
                hero.viewInfo(listView1, listView2, comboBox1.SelectedItem.ToString(), richTextBox1);
            }
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            searchForButton(panel1);
            searchForButton(panel2);

            EditInfo windowEdit = new EditInfo(hero, backImage);
            windowEdit.Owner = this;
            // ShowDialog blocks until the editor closes, so the refresh below sees whatever the
            // editor saved.
            windowEdit.ShowDialog();

            GBHeroInfo.Text = "         " + hero.Name;
            buttonHeroGB.BackgroundImage = backImage;
            buttonHeroGB.Visible = true;
            // Re-reading the guide list after the dialog makes added or removed guides show up in
            // the combo box.
            hero.checkFiles(comboBox1);

            if (comboBox1.SelectedItem != null)
            {
                hero.viewInfo(listView1, listView2, comboBox1.SelectedItem.ToString(), richTextBox1);
            }
        }

        /// <summary>
        /// Recurses into nested panels, so a ButtonHero is found at any depth under gb.
        /// </summary>
        private void searchForButton(Panel gb)
        {
            foreach (Control component in gb.Controls)
            {
                if (component is Panel)
                {
                    searchForButton((Panel)component);
                }
                else
                {
                    if (component is ButtonHero)
                    {
                        // SourceControl is the button the context menu was opened on, matched here
                        // by control Name. The break only leaves the current panel's loop, and
                        // both panels are always searched. If nothing matches, hero and backImage
                        // keep their previous values.
                        if (component.Name == contextMenuStrip1.SourceControl.Name)
                        {
                            hero = new Hero((component as ButtonHero).HeroName, (component as ButtonHero).HeroSide);
                            backImage = (component as ButtonHero).BackgroundImage;
                            break;
                        }
                    }
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox windowAbout = new AboutBox();
            windowAbout.Owner = this;
            windowAbout.ShowDialog();
        }

        /// <summary>
        /// Stores the cursor position, relative to this button, for the hot-spot test in
        /// ButtonHero_Click.
        /// </summary>
        private void buttonHero39_MouseMove(object sender, MouseEventArgs e)
        {
            startX = e.X;
            startY = e.Y;
        }
    }
}
