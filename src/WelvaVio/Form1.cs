/*
 * Shows a small window where clicking the button hashes the text typed in the upper box with
 * Module.md5 and puts the hex digest in the read-only lower box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WelvaVio
{
    public class Form1 : Form
    {
        private TextBox textBox3;

        private Label label3;

        private Button button1;

        private TextBox textBox1;

        private Label label1;

        private IContainer components;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ResourceManager resourceManager = new ResourceManager(typeof(Form1));
            textBox3 = new TextBox();
            label3 = new Label();
            button1 = new Button();
            textBox1 = new TextBox();
            label1 = new Label();
            SuspendLayout();
            textBox3.AutoSize = false;
            textBox3.BackColor = Color.DimGray;
            textBox3.BorderStyle = BorderStyle.FixedSingle;
            textBox3.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            textBox3.ForeColor = Color.FromArgb(224, 224, 224);
            textBox3.Location = new Point(8, 18);
            textBox3.MaxLength = 100;
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(392, 25);
            textBox3.TabIndex = 4;
            textBox3.Text = "";
            textBox3.TextAlign = HorizontalAlignment.Center;
            label3.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = Color.DeepSkyBlue;
            label3.Location = new Point(8, 3);
            label3.Name = "label3";
            label3.Size = new Size(144, 16);
            label3.TabIndex = 5;
            label3.Text = "[Code to Hash]";
            button1.Cursor = Cursors.Hand;
            button1.FlatStyle = FlatStyle.Flat;
            button1.ForeColor = Color.FromArgb(0, 192, 0);
            button1.Location = new Point(9, 99);
            button1.Name = "button1";
            button1.Size = new Size(392, 24);
            button1.TabIndex = 6;
            button1.Text = "Generate MD5 Hash";
            button1.Click += new EventHandler(button1_Click);
            textBox1.AutoSize = false;
            textBox1.BackColor = Color.DimGray;
            textBox1.BorderStyle = BorderStyle.FixedSingle;
            textBox1.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            textBox1.ForeColor = Color.FromArgb(224, 224, 224);
            textBox1.Location = new Point(9, 66);
            textBox1.MaxLength = 64;
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new Size(392, 25);
            textBox1.TabIndex = 7;
            textBox1.Text = "";
            textBox1.TextAlign = HorizontalAlignment.Center;
            label1.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.DeepSkyBlue;
            label1.Location = new Point(8, 48);
            label1.Name = "label1";
            label1.Size = new Size(144, 16);
            label1.TabIndex = 8;
            label1.Text = "[MD5 Hash]";
            AutoScaleBaseSize = new Size(6, 15);
            BackColor = Color.FromArgb(64, 64, 64);
            ClientSize = new Size(408, 127);
            Controls.Add(label1);
            Controls.Add(textBox1);
            Controls.Add(button1);
            Controls.Add(textBox3);
            Controls.Add(label3);
            Icon = (Icon)resourceManager.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "Form1";
            Text = "[G.H.B] - MD5 Generator!";
            Load += new EventHandler(Form1_Load);
            ResumeLayout(false);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
        }

        private void Form1_Load(object sender, EventArgs e)
        {
        }

        private unsafe void button1_Click(object sender, EventArgs e)
        {
            // The text is converted to the system ANSI code page, so characters that code page
            // cannot represent are replaced before hashing, and the digest follows that
            // conversion.
            IntPtr buffer = Marshal.StringToHGlobalAnsi(textBox3.Text);
            try
            {
                // The string constructor reads up to the zero terminator; a null from md5 yields
                // an empty string.
                textBox1.Text = new string(Module.md5((sbyte*)buffer));
            }
            finally
            {
                // The buffer must stay allocated until the hash call returns, and is freed even if
                // md5 throws.
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
