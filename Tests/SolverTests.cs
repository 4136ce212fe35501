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
        static readonly string Priklad = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "preteky.txt");

        static Solver Nacitaj(bool podlaCasu, bool podlaBodov)
        {
            Solver solver = new Solver();
            solver.dlzkaTrvania = 180;
            solver.tolerancia = 5;
            solver.dlzkaOkienka = 60;
            solver.pocetStanovist = 2;
            solver.podlaCasu = podlaCasu;
            solver.podlaBodov = podlaBodov;
            StreamReader subor = new StreamReader(Priklad);
            Assert.True(solver.NacitajZoSuboru(ref subor));
            return solver;
        }

        // cesta ide od startu do ciela, casy nikdy neklesaju a sucty sedia s vypisanymi zastavkami
        static void OverCestu(Solver solver, List<Vysledok> cesta, int body, int cas)
        {
            Assert.Same(solver.vrcholy["0-0"], cesta[0].vrchol);
            Assert.Same(solver.vrcholy["0-1"], cesta[cesta.Count - 1].vrchol);
            for (int i = 1; i < cesta.Count; i++) Assert.True(cesta[i].time >= cesta[i - 1].time);
            Assert.Equal(cesta[cesta.Count - 1].time, cas);
            Assert.True(cas <= solver.dlzkaTrvania);
            int spocitane = cesta.Where(v => v.vrchol.kontrola != 0 && v.time > v.vrchol.otvorenie && v.time < v.vrchol.zatvorenie)
                .GroupBy(v => v.vrchol.kontrola).Sum(g => g.First().vrchol.body);
            Assert.Equal(spocitane, body);
            Assert.True(body > 0);
        }

        [Fact]
        public void NacitajZoSuboru_UkazkovePreteky_VrcholyPodKlucmiACasyVMinutach()
        {
            Solver solver = Nacitaj(false, false);

            Assert.Equal(new[] { "0-0", "1-1", "1-2", "2-1", "2-2", "3-1", "3-2", "0-1" }, solver.kluce);
            Assert.Equal(1, solver.poradieKonca);
            Vrchol kontrola = solver.vrcholy["2-1"];
            Assert.Equal(30, kontrola.otvorenie);
            Assert.Equal(100, kontrola.zatvorenie);
            Assert.Equal(2, kontrola.body);
            Assert.Equal(22, solver.vrcholy["0-0"].susedia["2-1"]);
            Assert.Equal(360, solver.vrcholy["0-1"].zatvorenie);
        }

        [Fact]
        public void NacitajZoSuboru_ChybnySubor_VratiFalse()
        {
            string cesta = Path.GetTempFileName();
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

        [Fact]
        public void PrevedVypocet_PodlaBodovSOboma_CestaZoStartuDoCielaSoVsetkymiBodmi()
        {
            Solver solver = Nacitaj(true, true);
            solver.VyplnZoznamSpatnychSusedov();
            solver.PrevedVypocet();

            OverCestu(solver, solver.cestaBody, solver.bodyBody, solver.bodyCas);
            Assert.Equal(6, solver.bodyBody);
        }
    }
}
