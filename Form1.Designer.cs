namespace DraraTra
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Lb_dlzka = new System.Windows.Forms.Label();
            this.num_dlzka = new System.Windows.Forms.NumericUpDown();
            this.Lb_rezervaKontrola = new System.Windows.Forms.Label();
            this.num_rezervaKontrola = new System.Windows.Forms.NumericUpDown();
            this.Lb_prehladavanie = new System.Windows.Forms.Label();
            this.num_prehladavanie = new System.Windows.Forms.NumericUpDown();
            this.Lb_pocetStanovist = new System.Windows.Forms.Label();
            this.num_pocetStanovist = new System.Windows.Forms.NumericUpDown();
            this.but_ZoSuboru = new System.Windows.Forms.Button();
            this.lb_subor = new System.Windows.Forms.Label();
            this.cb_time = new System.Windows.Forms.CheckBox();
            this.cb_points = new System.Windows.Forms.CheckBox();
            this.but_vypocet = new System.Windows.Forms.Button();
            this.tb_vysledky = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.num_dlzka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_rezervaKontrola)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_prehladavanie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pocetStanovist)).BeginInit();
            this.SuspendLayout();
            // 
            // Lb_dlzka
            // 
            this.Lb_dlzka.AutoSize = true;
            this.Lb_dlzka.Location = new System.Drawing.Point(12, 14);
            this.Lb_dlzka.Name = "Lb_dlzka";
            this.Lb_dlzka.Text = ResourcesSK.Lb_dlzka;
            // 
            // num_dlzka
            // 
            this.num_dlzka.Location = new System.Drawing.Point(200, 12);
            this.num_dlzka.Maximum = new decimal(new int[] { 1440, 0, 0, 0});
            this.num_dlzka.Name = "num_dlzka";
            this.num_dlzka.Size = new System.Drawing.Size(80, 20);
            this.num_dlzka.Value = new decimal(new int[] { 180, 0, 0, 0});
            // 
            // Lb_rezervaKontrola
            // 
            this.Lb_rezervaKontrola.AutoSize = true;
            this.Lb_rezervaKontrola.Location = new System.Drawing.Point(12, 40);
            this.Lb_rezervaKontrola.Name = "Lb_rezervaKontrola";
            this.Lb_rezervaKontrola.Text = ResourcesSK.Lb_rezervaKontrola;
            // 
            // num_rezervaKontrola
            // 
            this.num_rezervaKontrola.Location = new System.Drawing.Point(200, 38);
            this.num_rezervaKontrola.Name = "num_rezervaKontrola";
            this.num_rezervaKontrola.Size = new System.Drawing.Size(80, 20);
            this.num_rezervaKontrola.Value = new decimal(new int[] { 5, 0, 0, 0});
            // 
            // Lb_prehladavanie
            // 
            this.Lb_prehladavanie.AutoSize = true;
            this.Lb_prehladavanie.Location = new System.Drawing.Point(12, 66);
            this.Lb_prehladavanie.Name = "Lb_prehladavanie";
            this.Lb_prehladavanie.Text = ResourcesSK.Lb_prehladavanie;
            // 
            // num_prehladavanie
            // 
            this.num_prehladavanie.Location = new System.Drawing.Point(200, 64);
            this.num_prehladavanie.Name = "num_prehladavanie";
            this.num_prehladavanie.Size = new System.Drawing.Size(80, 20);
            this.num_prehladavanie.Value = new decimal(new int[] { 60, 0, 0, 0});
            // 
            // Lb_pocetStanovist
            // 
            this.Lb_pocetStanovist.AutoSize = true;
            this.Lb_pocetStanovist.Location = new System.Drawing.Point(12, 92);
            this.Lb_pocetStanovist.Name = "Lb_pocetStanovist";
            this.Lb_pocetStanovist.Text = ResourcesSK.Lb_pocetStanovist;
            // 
            // num_pocetStanovist
            // 
            this.num_pocetStanovist.Location = new System.Drawing.Point(200, 90);
            this.num_pocetStanovist.Name = "num_pocetStanovist";
            this.num_pocetStanovist.Size = new System.Drawing.Size(80, 20);
            this.num_pocetStanovist.Value = new decimal(new int[] { 2, 0, 0, 0});
            // 
            // but_ZoSuboru
            // 
            this.but_ZoSuboru.Location = new System.Drawing.Point(12, 118);
            this.but_ZoSuboru.Name = "but_ZoSuboru";
            this.but_ZoSuboru.Size = new System.Drawing.Size(120, 23);
            this.but_ZoSuboru.Text = ResourcesSK.Lb_ZoSuboru;
            this.but_ZoSuboru.UseVisualStyleBackColor = true;
            this.but_ZoSuboru.Click += new System.EventHandler(this.but_ZoSuboru_Click);
            // 
            // lb_subor
            // 
            this.lb_subor.AutoSize = true;
            this.lb_subor.Location = new System.Drawing.Point(140, 123);
            this.lb_subor.Name = "lb_subor";
            // 
            // cb_time
            // 
            this.cb_time.AutoSize = true;
            this.cb_time.Checked = true;
            this.cb_time.Location = new System.Drawing.Point(12, 150);
            this.cb_time.Name = "cb_time";
            this.cb_time.Text = ResourcesSK.cb_time;
            this.cb_time.UseVisualStyleBackColor = true;
            // 
            // cb_points
            // 
            this.cb_points.AutoSize = true;
            this.cb_points.Checked = true;
            this.cb_points.Location = new System.Drawing.Point(200, 150);
            this.cb_points.Name = "cb_points";
            this.cb_points.Text = ResourcesSK.cb_points;
            this.cb_points.UseVisualStyleBackColor = true;
            // 
            // but_vypocet
            // 
            this.but_vypocet.Location = new System.Drawing.Point(12, 178);
            this.but_vypocet.Name = "but_vypocet";
            this.but_vypocet.Size = new System.Drawing.Size(120, 23);
            this.but_vypocet.Text = ResourcesSK.but_vypocet;
            this.but_vypocet.UseVisualStyleBackColor = true;
            this.but_vypocet.Click += new System.EventHandler(this.but_vypocet_Click);
            // 
            // tb_vysledky
            // 
            this.tb_vysledky.Location = new System.Drawing.Point(12, 210);
            this.tb_vysledky.Multiline = true;
            this.tb_vysledky.Name = "tb_vysledky";
            this.tb_vysledky.ReadOnly = true;
            this.tb_vysledky.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_vysledky.Size = new System.Drawing.Size(400, 300);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 522);
            this.Controls.Add(this.Lb_dlzka);
            this.Controls.Add(this.Lb_rezervaKontrola);
            this.Controls.Add(this.Lb_prehladavanie);
            this.Controls.Add(this.Lb_pocetStanovist);
            this.Controls.Add(this.num_dlzka);
            this.Controls.Add(this.num_rezervaKontrola);
            this.Controls.Add(this.num_prehladavanie);
            this.Controls.Add(this.num_pocetStanovist);
            this.Controls.Add(this.but_ZoSuboru);
            this.Controls.Add(this.lb_subor);
            this.Controls.Add(this.cb_time);
            this.Controls.Add(this.cb_points);
            this.Controls.Add(this.but_vypocet);
            this.Controls.Add(this.tb_vysledky);
            this.Name = "Form1";
            this.Text = "DraraTra";
            ((System.ComponentModel.ISupportInitialize)(this.num_dlzka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_rezervaKontrola)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_prehladavanie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pocetStanovist)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label Lb_dlzka;
        private System.Windows.Forms.NumericUpDown num_dlzka;
        private System.Windows.Forms.Label Lb_rezervaKontrola;
        private System.Windows.Forms.NumericUpDown num_rezervaKontrola;
        private System.Windows.Forms.Label Lb_prehladavanie;
        private System.Windows.Forms.NumericUpDown num_prehladavanie;
        private System.Windows.Forms.Label Lb_pocetStanovist;
        private System.Windows.Forms.NumericUpDown num_pocetStanovist;
        private System.Windows.Forms.Button but_ZoSuboru;
        private System.Windows.Forms.Label lb_subor;
        private System.Windows.Forms.CheckBox cb_time;
        private System.Windows.Forms.CheckBox cb_points;
        private System.Windows.Forms.Button but_vypocet;
        private System.Windows.Forms.TextBox tb_vysledky;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
