/*
 * xUnit tests that drive Solver in the same order as the main window. Most cases read preteky.txt
 * from the test output folder, while others write a small race to a temp file through NacitajText.
 * OverCestu holds the checks shared by every computed route, so each computation test only adds
 * its expected totals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace DraraTra.Tests
{
    // Solver volany v poradi, v akom ho vola hlavne okno, na ukazkovych pretekoch z README
    public class SolverTests
    {
        /// <summary>
        /// Resolved against the test output directory, so the file must be copied there with the
        /// build.
        /// </summary>
        static readonly string Priklad = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "preteky.txt");

        // start -1:10- 1-1 -0:05- 2-1 -0:10- ciel, kontrola 3-1 sa zatvori skor, nez sa k nej da dobehnut
        const string Male = "Male\nstart\n1\n1 1 1:10\n\n1 1 0:00 1:40 1\n2\n0 0 1:10\n2 1 0:05\n\n2 1 0:00 1:40 1\n2\n1 1 0:05\n0 1 0:10\n\n"
            + "3 1 0:00 0:10 1\n0\n\nciel 1\n1\n2 1 0:10\n";

        /// <summary>
        /// Sample race defaults: 180 minutes, window 60, two stations per control.
        /// </summary>
        static Solver Nacitaj(bool podlaCasu, bool podlaBodov)
        {
            return Nacitaj(Priklad, 180, 60, 2, podlaCasu, podlaBodov);
        }

        static Solver Nacitaj(string cesta, int dlzkaTrvania, int dlzkaOkienka, int pocetStanovist, bool podlaCasu, bool podlaBodov)
        {
            Solver solver = new Solver();
            solver.dlzkaTrvania = dlzkaTrvania;
            // Fixed at 5, the same as the form's default.
            solver.tolerancia = 5;
            solver.dlzkaOkienka = dlzkaOkienka;
            solver.pocetStanovist = pocetStanovist;
            solver.podlaCasu = podlaCasu;
            solver.podlaBodov = podlaBodov;
            StreamReader subor = new StreamReader(cesta);
            // A load returning false fails the calling test here instead of handing back a
            // half-filled solver.
            Assert.True(solver.NacitajZoSuboru(ref subor));
            return solver;
        }

        static Solver NacitajText(string preteky, int dlzkaTrvania, int dlzkaOkienka, int pocetStanovist, bool podlaCasu, bool podlaBodov)
        {
            string cesta = Path.GetTempFileName();
            File.WriteAllText(cesta, preteky);
            Solver solver = Nacitaj(cesta, dlzkaTrvania, dlzkaOkienka, pocetStanovist, podlaCasu, podlaBodov);
            File.Delete(cesta);
            return solver;
        }

        // preteky zo zadaneho textu, jedno stanoviste na kontrolu
        static Solver VypocitajText(string preteky, int dlzkaTrvania, bool podlaCasu, bool podlaBodov)
        {
            // Window 20 and one station per control are fixed for all text races.
            Solver solver = NacitajText(preteky, dlzkaTrvania, 20, 1, podlaCasu, podlaBodov);
            solver.VyplnZoznamSpatnychSusedov();
            solver.PrevedVypocet();
            return solver;
        }

        // cesta ide od startu do ciela, casy nikdy neklesaju a sucty sedia s vypisanymi zastavkami
        static void OverCestu(Solver solver, List<Vysledok> cesta, int body, int cas)
        {
            // Checked by reference: the first stop must be the start vertex "0-0" and the last the
            // finish "0-1".
            Assert.Same(solver.vrcholy["0-0"], cesta[0].vrchol);
            Assert.Same(solver.vrcholy["0-1"], cesta[cesta.Count - 1].vrchol);
            // Times may repeat between stops but never decrease.
            for (int i = 1; i < cesta.Count; i++) Assert.True(cesta[i].time >= cesta[i - 1].time);
            Assert.Equal(cesta[cesta.Count - 1].time, cas);
            Assert.True(cas <= solver.dlzkaTrvania);
            // Recomputes the score: a stop counts only strictly inside its window, each control
            // number scores once even if it appears several times, and kontrola 0 never scores.
            int spocitane = cesta.Where(v => v.vrchol.kontrola != 0 && v.time > v.vrchol.otvorenie && v.time < v.vrchol.zatvorenie)
                .GroupBy(v => v.vrchol.kontrola).Sum(g => g.First().vrchol.body);
            Assert.Equal(spocitane, body);
            // An empty-score route fails every route check.
            Assert.True(body > 0);
        }

        [Fact]
        public void NacitajZoSuboru_UkazkovePreteky_VrcholyPodKlucmiACasyVMinutach()
        {
            Solver solver = Nacitaj(false, false);

            // Expected key order puts the start first and the finish last.
            Assert.Equal(new[] { "0-0", "1-1", "1-2", "2-1", "2-2", "3-1", "3-2", "0-1" }, solver.kluce);
            Assert.Equal(1, solver.poradieKonca);
            Vrchol kontrola = solver.vrcholy["2-1"];
            // Window bounds are held in minutes.
            Assert.Equal(30, kontrola.otvorenie);
            Assert.Equal(100, kontrola.zatvorenie);
            Assert.Equal(2, kontrola.body);
            Assert.Equal(22, solver.vrcholy["0-0"].susedia["2-1"]);
            Assert.Equal(360, solver.vrcholy["0-1"].zatvorenie);

            // prazdny riadok za poslednym zaznamom
            Assert.Equal(solver.kluce, NacitajText(File.ReadAllText(Priklad) + "\n", 180, 60, 2, false, false).kluce);
        }

        [Fact]
        public void NacitajZoSuboru_ChybnySubor_VratiFalse()
        {
            string cesta = Path.GetTempFileName();
            // This short text must be rejected with false rather than an exception.
            File.WriteAllText(cesta, "Preteky\n1 1 0:05 1:00\n0\n");
            StreamReader subor = new StreamReader(cesta);

            Assert.False(new Solver { dlzkaTrvania = 180 }.NacitajZoSuboru(ref subor));
            subor.Close();
            File.Delete(cesta);
        }

        [Fact]
        public void VyplnZoznamSpatnychSusedov_KazdaHranaJeAjOpacne()
        {
            Solver solver = Nacitaj(false, false);
            solver.VyplnZoznamSpatnychSusedov();

            foreach (KeyValuePair<string, Vrchol> entry in solver.vrcholy)
            {
                // A vertex's expected back-neighbours are all vertices whose susedia contain it,
                // with the same weight; sorting by key makes the comparison ignore dictionary
                // order.
                var ocakavane = solver.vrcholy.Where(v => v.Value.susedia.ContainsKey(entry.Key))
                    .ToDictionary(v => v.Key, v => v.Value.susedia[entry.Key]);
                Assert.Equal(ocakavane.OrderBy(p => p.Key), entry.Value.jasomsused.OrderBy(p => p.Key));
            }
        }

        [Fact]
        public void PrevedVypocet_PodlaCasu_CestaZoStartuDoCiela()
        {
            Solver solver = Nacitaj(true, false);
            solver.VyplnZoznamSpatnychSusedov();
            solver.PrevedVypocet();

            OverCestu(solver, solver.cestaCas, solver.casBody, solver.casCas);
        }

        // bez bodov na konci pretekov zadne hladanie nekroci a cesta dojde do ciela
        [Fact]
        public void PrevedVypocet_PodlaCasu_ZadnyKrokLenZaBody()
        {
            Solver solver = VypocitajText(Male, 100, true, false);

            OverCestu(solver, solver.cestaCas, solver.casBody, solver.casCas);
            // 85 minutes is 70 + 5 + 10 along start, 1-1, 2-1, finish.
            Assert.Equal(85, solver.casCas);
        }

        // ked sa predna a zadna cast nespoja, zoznamy sa skracuju az do konca bez vynimky
        [Fact]
        public void PrevedVypocet_PodlaCasu_BezSpojeniaSaZoznamySkratiaDoKonca()
        {
            // With an 80-minute limit even that 85-minute chain does not fit, so cestaCas ends
            // empty.
            Assert.Empty(VypocitajText(Male, 80, true, false).cestaCas);

            // 4-1 da bod len zadnemu hladaniu, predna cast sa k nej nedostane a zadna sa vyprazdni
            Solver solver = VypocitajText(Male.Replace("3 1 0:00 0:10 1\n0\n", "3 1 0:00 0:10 1\n1\n4 1 0:30\n\n4 1 1:25 1:40 1\n1\n0 1 0:05\n"), 100, true, false);
            OverCestu(solver, solver.cestaCas, solver.casBody, solver.casCas);
        }

        [Fact]
        public void PrevedVypocet_PodlaBodovSOboma_CestaZoStartuDoCielaSoVsetkymiBodmi()
        {
            Solver solver = Nacitaj(true, true);
            solver.VyplnZoznamSpatnychSusedov();
            solver.PrevedVypocet();

            OverCestu(solver, solver.cestaBody, solver.bodyBody, solver.bodyCas);
            // Optimising the sample race by points must collect six points.
            Assert.Equal(6, solver.bodyBody);

            // druhy vypocet na tom istom solveri
            solver = VypocitajText(Male, 100, false, true);
            // A second PrevedVypocet on the same solver must still give a valid route.
            solver.PrevedVypocet();
            OverCestu(solver, solver.cestaBody, solver.bodyBody, solver.bodyCas);
        }
    }
}
