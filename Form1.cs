/*
 * Lets the user pick a race file, copies the four numeric settings and two checkboxes into a fresh
 * Solver, loads the file and prints the time-based and/or points-based routes. Only the file path
 * survives between clicks. Solver calls go in a fixed order: set parameters, NacitajZoSuboru,
 * VyplnZoznamSpatnychSusedov, PrevedVypocet, then read the results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DraraTra
{
    // hlavne okno programu

    public partial class Form1 : Form
    {
        /// <summary>
        /// Null until a file is chosen; a cancelled dialog keeps the previous path.
        /// </summary>
        string cestaKSuboru;                                // premenna ukladajuca cestu k vybranemu suboru so zadanim

        public Form1()
        {
            InitializeComponent();
        }

        // vyber suboru so zadanim pretekov

        private void but_ZoSuboru_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                cestaKSuboru = openFileDialog1.FileName;
                lb_subor.Text = Path.GetFileName(cestaKSuboru);
            }
        }

        // nacitanie zadania a vypocet, vzdy s novym solverom

        private void but_vypocet_Click(object sender, EventArgs e)
        {
            if (cestaKSuboru == null)
            {
                MessageBox.Show(ResourcesSK.FailSubor);
                return;
            }
            Solver solver = new Solver();
            solver.dlzkaTrvania = (int)num_dlzka.Value;
            solver.tolerancia = (int)num_rezervaKontrola.Value;
            solver.dlzkaOkienka = (int)num_prehladavanie.Value;
            solver.pocetStanovist = (int)num_pocetStanovist.Value;
            solver.podlaCasu = cb_time.Checked;
            solver.podlaBodov = cb_points.Checked;

            // Closed right after loading and before the result is checked, so a rejected file is
            // not left open.
            StreamReader subor = new StreamReader(cestaKSuboru);
            bool nacitane = solver.NacitajZoSuboru(ref subor);
            subor.Close();
            if (!nacitane)
            {
                MessageBox.Show(ResourcesSK.FailZoSuboru);
                return;
            }
            // Must run before PrevedVypocet; the tests use the same order.
            solver.VyplnZoznamSpatnychSusedov();
            solver.PrevedVypocet();

            StringBuilder vypis = new StringBuilder();
            // Each enabled mode adds its own block; with both boxes cleared the results box is
            // emptied.
            if (solver.podlaCasu) VypisCestu(vypis, cb_time.Text, solver.cestaCas, solver.casBody, solver.casCas);
            if (solver.podlaBodov) VypisCestu(vypis, cb_points.Text, solver.cestaBody, solver.bodyBody, solver.bodyCas);
            tb_vysledky.Text = vypis.ToString();
        }

        // vypis cesty, jedno stanoviste na riadok, "!" ak treba na kontrole pohnut

        void VypisCestu(StringBuilder vypis, string nazov, List<Vysledok> cesta, int body, int cas)
        {
            vypis.AppendLine(nazov);
            foreach (Vysledok vysledok in cesta)
            {
                vypis.AppendLine(String.Format("{0}-{1}   {2}{3}", vysledok.vrchol.kontrola, vysledok.vrchol.stanoviste, Cas(vysledok.time), vysledok.press ? "   !" : ""));
            }
            vypis.AppendLine(String.Format("{0} {1}", ResourcesSK.Lb_pocetBodov, body));
            vypis.AppendLine(String.Format("{0} {1}", ResourcesSK.Lb_CasCesty, Cas(cas)));
            vypis.AppendLine();
        }

        static string Cas(int minuty)
        {
            // Minutes become hours and two-digit minutes, e.g. 185 gives 3:05; hours do not wrap,
            // so 1500 gives 25:00.
            return String.Format("{0}:{1:00}", minuty / 60, minuty % 60);
        }
    }
}
