/*
 * Plans a route through the timed controls of a race, loaded from a text file into a graph whose
 * vertices are keyed "kontrola-stanoviste". NacitajZoSuboru loads the vertices and their edges,
 * and VyplnZoznamSpatnychSusedov adds reverse edges. PrevedVypocet then runs one or both searches.
 * The time-driven search grows a path greedily from the start, then alternately from the front and
 * backwards from the finish, and joins the two halves with a bounded depth-first search. The
 * points-driven search tries every assignment of the chosen controls to a stanoviste, orders them
 * by opening time and links consecutive ones with a depth-limited search. Both searches share
 * najlepsieBody, najlepsiCas, aktualnyCas and the pouzitie map, each phase resets what it reuses,
 * and NachystajVysledky finally rescores both resulting paths.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Text;
using System.IO.Ports;

namespace DraraTra
{
    // trieda, ktora obsluhuje samotny vypocet

    public class Solver
    {
        // globalne premenne
        public Dictionary<String, Vrchol> vrcholy;          // key = (x-y), x - kontrola, y - stanoviste
        public int mozneBody = 0;                           // premenna ukladajuca maximalny mozny pocet bodov
        public int pocetBodov;							    // premenna ukladajuca aktualny pocet bodov

        public int aktualnyCas;                             // premenna ukladajuca aktualneho casu vypoctu
        public int aktualnyCasRear;                         // premenna ukladajuca aktualneho casu vypoctu v dual

       
        public int dlzkaOkienka;                            // premenna ukladajuca posledne Y okienko kontroly
        public int dlzkaTrvania;                            // premenna ukladajuca celkovu dlzku trvania pretekov
        public int tolerancia;                              // premenna ukladajuca mozne spozdenie
        public int pocetKontrol;                            // premenna ukladajuca celkovy pocet kontrol
        public int pocetStanovist;                          // premenna ukladajuca celkovy pocet stanovisk
        /// <summary>
        /// Receives every vertex key in the order the records are read, alongside the entries added
        /// to vrcholy.
        /// </summary>
        public List<string> kluce;                          // premenna ukladajuca kluce slovnika

        public int indexOuter;                              // premenna ukladajuca poradie kontroly v triedach pred dual
        public int indexInner;                              // premenna ukladajuca poradie kontroly v triedach pred dual
        public Dictionary<string, Suradnice> suradnice;     // premenna ukladajuca suradnice konkretnych kontrol

        public bool jeStart = false;                        // premenna ukladajuca informaciu ci uz je start v slovniku prehladanych vrcholov
        public bool jeKoniec = false;                       // premenna ukladajuca informaciu ci uz je koniec v slovniku prehladanych vrcholov

        // premenne pre enumerator v hlavnej funkcii

        Dictionary<string, bool> pouzitie;                  // prehladany vrchol = 1, neprehladany = 0
        /// <summary>
        /// Shared by the lookahead searches and the greedy steps: FrontEnd and BackEnd only raise
        /// it, and each step then resets it to pocetBodov. The pouzitie map declared above is
        /// likewise reused by every phase, sometimes as "control already scored" and sometimes as
        /// "on the current search path", so each phase clears it first.
        /// </summary>
        int najlepsieBody;                                  // premenna ukladajuca najlepsi pocet bodov zo vsetkych  

        int najlepsiCas;                                    // premenna ukladajuca najlepsi cas zo vsetkych vypoctov
        int najlepsiCasRear;                                // premenna ukladajuca najlepsi cas zo vsetkych vypoctov v dual

        /// <summary>
        /// Holds the forward half of the path in time order; the two stacks below are pushed from
        /// later to earlier times, so popping them yields forward order.
        /// </summary>
        List<Vysledok> najlepsieVysledkyFront;              // zoznam vsetkych dosiahnutych vrcholov s atrybutmi v dual
        Stack<Vysledok> najlepsieVysledkyBack;              // stack vsetkych dosiahnutych vrcholov s atrybutmi v dual
        Stack<Vysledok> dualVysledky;                       // stack vsetkych dosiahnutych vrcholov s atrybutmi v dual
        public int pocetBodovanychKontrol = 0;              // premenna ukladajuca pocet nacitanych bodovanych kontrol
        public List<Vysledok> cestaCas;                     // premenna ukladajuca vysledny zoznam vrcholov s atrubutmi ako bolo cielom pocitat cez cas
        public int casCas = 0;                              // premenna ukladajuca cas sposobeny cestou unkcie pocitania podla casu
        public int bodyCas = 0;                             // premenna ukladajuca body sposobene cestou unkcie pocitania podla casu
        public List<Vysledok> cestaBody;                    // premenna ukladajuca vysledny zoznam vrcholov s atrubutmi ako bolo cielom pocitat cez body
        public int casBody = 0;                             // premenna ukladajuca cas sposobeny cestou unkcie pocitania podla bodov
        public int bodyBody = 0;                            // premenna ukladajuca body sposobene cestou unkcie pocitania podla bodov

        // premenne pre working zoznam funkcii

        bool contains;                                      // premenna ukladajuca informaciu ci sa dual zoznam pouzitych vrcholov uz obsahuje
        /// <summary>
        /// Both are set by PrevedVypocet from the keys "0-0" and "0-N", where N is poradieKonca.
        /// </summary>
        Vrchol pomStart;                                    // pomocny start
        Vrchol pomKoniec;                                   // pomocny koniec
        String pomHash;                                     // pomocne hash kombinacii
        Random rnd;                                         // pomocny random
        /// <summary>
        /// The stanoviste number read from the "ciel" record; it forms the finish key used by
        /// PrevedVypocet.
        /// </summary>
        public int poradieKonca = 0;
        public bool podlaCasu = false;                      // premenna ukladajuca informaciu ci sa ma program pocitat podla casu
        public bool podlaBodov = false;                     // premenna ukladajuca informaciu ci sa ma program pocitat podla bodov

        // premenne pre pocitanie podla bodov

        List<List<Vrchol>> poradia;                         // zaznam vsetkych mozne kombinacii poradi navstivenych vrcholov
        /// <summary>
        /// Filled by VypocetPodlaBodov, and read by VytvorKombinacie when it builds each order.
        /// </summary>
        Vrchol[,] vyber;                                    // zoznam kost obsahujuci aky vrchol (ID) v akom stanovisti moze byt (X-Y)
                                                            // X - je cislo stanoviste - 1; Y moze byt (0-11) v zavislosti od dlzky stanoviska

        public Solver()
        {
            // Only the graph and the key list are created here. dlzkaTrvania, pocetStanovist,
            // tolerancia and dlzkaOkienka stay at 0 until assigned, and NacitajZoSuboru and
            // PrevedVypocet read them, so they need their values before those calls.
            vrcholy = new Dictionary<string, Vrchol>();
            kluce = new List<string>();

            pocetBodov = 0;
            aktualnyCas = 0;
        }

        // nacitanie vsetkych vrcholov zo suboru

        public bool NacitajZoSuboru(ref StreamReader subor)
        {
            // Any exception, such as a bad number, a missing field or a duplicate key in
            // vrcholy.Add, closes the reader and returns false. Vertices added before the failure
            // stay in vrcholy.
            try
            {
                String Svstup;
                Vrchol aktualnyVrchol = null;

                // Splitting on both ':' and ' ' turns a time like "8:30" into two separate fields,
                // hours and minutes.
                char[] delimiter = { ':', ' ' };
                // The first line is read and never parsed; the loop only tests it for null.
                Svstup = subor.ReadLine();
                while(Svstup != null)
	            {
                    // A separator line after the last record leaves nothing more to read.
                    Svstup = subor.ReadLine();
                    if (Svstup == null) break;
                    // A record line starts with "start", "ciel", "cross" or a control number; the
                    // three keyword forms get no points and 2 * dlzkaTrvania as their closing
                    // time.
                    String[] vstup = Svstup.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    switch (vstup[0])
                    {
                        case "start":
                            // The fixed arguments give this vertex the key "0-0", which
                            // PrevedVypocet looks up as the start.
                            aktualnyVrchol = new Vrchol(0, 0, 0, 2 * dlzkaTrvania, 0);
                            break;

                        case "ciel":
                            // The number after "ciel" becomes the second key part and
                            // poradieKonca, so the finish key is "0-N".
                            aktualnyVrchol = new Vrchol(0, Int32.Parse(vstup[1]), 0, 2 * dlzkaTrvania, 0);
                            poradieKonca = Int32.Parse(vstup[1]);
                            break;

                        case "cross":
                            aktualnyVrchol = new Vrchol(0, Int32.Parse(vstup[1]), 0, 2 * dlzkaTrvania, 0);
                            break;

                        default:
                            // Opening and closing times are converted to minutes. For example, "3
                            // 1 8:30 9:15 5" splits into seven fields and gives ot = 510 and zat =
                            // 555.
                            int ot = 60 * Int32.Parse(vstup[2]) + Int32.Parse(vstup[3]);
                            int zat = 60 * Int32.Parse(vstup[4]) + Int32.Parse(vstup[5]);
                            aktualnyVrchol = new Vrchol(Int32.Parse(vstup[0]), Int32.Parse(vstup[1]), ot, zat, Int32.Parse(vstup[6]));
                            pocetBodovanychKontrol++;
                            break;
                    }
                    Svstup = subor.ReadLine();
                    // The next line gives the neighbour count, followed by that many lines of the
                    // form "kontrola stanoviste h:m" with the edge's travel time.
                    int pocSusedov = Int32.Parse(Svstup);
                    for (int i = 0; i < pocSusedov; i++)
                    {
                        Svstup = subor.ReadLine();
                        String[] vstup2 = Svstup.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                        // Travel time is also converted to minutes, so "0:12" gives 12.
                        int dlzka = 60 * Int32.Parse(vstup2[2]) + Int32.Parse(vstup2[3]);
                        aktualnyVrchol.PridajSuseda(Int32.Parse(vstup2[0]), Int32.Parse(vstup2[1]), dlzka);
                    }
                    // The key format "kontrola-stanoviste" must match the neighbour keys, because
                    // every search resolves neighbours with vrcholy[key].
                    vrcholy.Add(string.Format("{0}-{1}", aktualnyVrchol.kontrola, aktualnyVrchol.stanoviste), aktualnyVrchol);
                    kluce.Add(string.Format("{0}-{1}", aktualnyVrchol.kontrola, aktualnyVrchol.stanoviste));
                    // Reads the separator line after each record; the while condition stops when
                    // it is null.
                    Svstup = subor.ReadLine();
	            }
                subor.Close();
            }
            catch
            {
                // The reader is closed on both paths, so the caller's StreamReader can't be reused
                // after this call.
                subor.Close();
                return false;
            }
            return true;
        }

        // vyplnenie premennej jasomsused, ktora obsahuje koho som susedom

        public void VyplnZoznamSpatnychSusedov()
        {
            // The first pass gives every vertex an empty map, so calling this again doesn't fail
            // on duplicate keys.
            foreach (KeyValuePair<string, Vrchol> entry in vrcholy)
            {
                entry.Value.jasomsused = new Dictionary<string, int>();    // inicializacia
            }
            foreach (KeyValuePair<string, Vrchol> entry in vrcholy)
            {
                foreach (KeyValuePair<string, int> suseda in entry.Value.susedia)
                {
                    // An edge A→B with cost c becomes B.jasomsused[A] = c, letting BackEnd walk
                    // edges backwards. A neighbour key missing from vrcholy throws here.
                    vrcholy[suseda.Key].jasomsused.Add(entry.Key, suseda.Value);
                }
            }
        }

        // hlavna funkcia prehladavania

        public void PrevedVypocet()
        {
            // premenne pre moje body

            mozneBody = 0;
            // Each run rebuilds pouzitie with every vertex key marked unused.
            pouzitie = new Dictionary<string, bool>();    // inicializacia

            // pocitanie maximalne dosiahnutelnych bodov

            foreach (KeyValuePair<string, Vrchol> entry in vrcholy)
            {
                pouzitie.Add(entry.Key, false);
                mozneBody += entry.Value.body;
            }
            // Each control appears once per stanoviste, so the raw sum is divided by
            // pocetStanovist. For example, controls worth 5 and 2 on 3 stanoviste sum to 21,
            // giving 7. The division is integer division, and pocetStanovist of 0 throws.
            mozneBody /= pocetStanovist;
            // Both lookups throw KeyNotFoundException if the file had no "start" or matching
            // "ciel" record.
            pomStart = vrcholy["0-0"];
            pomKoniec = vrcholy[String.Format("0-{0}", poradieKonca)];
            cestaCas = new List<Vysledok>();
            cestaBody = new List<Vysledok>();
            rnd = new Random();

            // Both modes may run in one call; each resets the shared counters first, because they
            // write the same fields.
            if (podlaCasu == true)
            {
                // premenne pre moje casy

                najlepsieBody = 0;
                najlepsiCas = 0;
                aktualnyCas = 0;
                pocetBodov = 0;
                aktualnyCasRear = dlzkaTrvania;
                najlepsiCasRear = aktualnyCasRear;
                najlepsieVysledkyFront = new List<Vysledok>();
                najlepsieVysledkyBack = new Stack<Vysledok>();

                // hladanie cesty podla casu

                VypocetPodlaCasu(pomStart, pomKoniec, dlzkaOkienka);
            }

            // pocetStanovist is passed as vybraneBody, so only vertices whose body equals that
            // number take part in this mode.
            if (podlaBodov == true)
            {
                // premenne pre moje casy

                najlepsieBody = 0;
                bodyBody = 0;
                najlepsiCas = 0;
                aktualnyCas = 0;
                pocetBodov = 0;
                aktualnyCasRear = dlzkaTrvania;
                najlepsiCasRear = aktualnyCasRear;
                najlepsieVysledkyFront = new List<Vysledok>();
                najlepsieVysledkyBack = new Stack<Vysledok>();

                // hladanie cesty podla bodov

                VypocetPodlaBodov(pomStart, pomKoniec, pocetStanovist);
            }

            // spocitanie vysledkov

            NachystajVysledky();
        }

        // funckia pocitania podla casu

        void VypocetPodlaCasu(Vrchol start, Vrchol koniec, int zvysnyCas)
        {
            // The front list starts with the start vertex at time 0; dlzkaOkienka becomes the
            // travel-time budget for every lookahead in FrontFirst and Dual.
            najlepsieVysledkyFront.Add(new Vysledok(start, 0, false));
            FrontFirst(start, koniec, zvysnyCas);         
        }

        // prehladanie najskor z vrchu

        void FrontFirst(Vrchol start, Vrchol koniec, int zvysnyCas)
        {
            // Steps are collected here first and appended to the front list after the loop.
            List<Vysledok> temp = new List<Vysledok>();
            // premenne

            Vrchol najlepsi = start;                                                    // aktualny najlepsi vrchol
            // najlepsiCas and najlepsieBody start at 0, matching aktualnyCas and pocetBodov as set
            // by PrevedVypocet, so the first lookahead must beat the start state.
            Vrchol aktualny = start;
            int casIfNajlepsi = 0;
            najlepsiCas = 0;
            najlepsieBody = 0;

            // The greedy forward phase stops once aktualnyCas reaches 0.65 of dlzkaTrvania, or
            // earlier when all points are collected. The loop must run at least once, which needs
            // a positive dlzkaTrvania, because temp's last entry is read afterwards.
            while (aktualnyCas < dlzkaTrvania * 0.65)
            {
                // enumerator

                foreach (KeyValuePair<string, int> suseda in aktualny.susedia)          
                {
                    int tempBody = najlepsieBody;
                    int tempTime = najlepsiCas;
                    // FrontEnd explores everything reachable within the budget through this
                    // neighbour and raises najlepsieBody/najlepsiCas if it finds more points, or
                    // equal points sooner. A change after the call marks this neighbour as the
                    // best next step.
                    FrontEnd(vrcholy[suseda.Key], suseda.Key, suseda.Value, aktualnyCas, pocetBodov, zvysnyCas);
                    if (!(tempBody == najlepsieBody && tempTime == najlepsiCas))
                    {
                        najlepsi = vrcholy[suseda.Key];
                        casIfNajlepsi = suseda.Value;
                    }
                }
                // An unchanged najlepsiCas is treated as no improving lookahead, and a random
                // neighbour is chosen instead; rnd.Next returns an index below susedia.Count into
                // kluceSusedov.
                if(aktualnyCas == najlepsiCas)
                {
                    int rndm = rnd.Next(aktualny.susedia.Count);
                    najlepsi = vrcholy[aktualny.kluceSusedov[rndm]];
                    casIfNajlepsi = aktualny.susedia[aktualny.kluceSusedov[rndm]];
                }

                // When the control opens after arrival but within tolerancia, the full tolerancia
                // is added, not the exact gap. For example, arrival 500, opening 505 and
                // tolerancia 10 gives 510.
                aktualnyCas += casIfNajlepsi;

                // prehladana cesta, ceka sa pokial sa kontrola neotvori

                if (najlepsi.otvorenie > aktualnyCas && najlepsi.otvorenie < aktualnyCas + tolerancia) aktualnyCas += tolerancia;
                // Points count only when arrival falls strictly inside the window and the control
                // has not been scored.
                if (najlepsi.otvorenie < aktualnyCas && najlepsi.zatvorenie > aktualnyCas && !pouzitie[string.Format("{0}-{1}", najlepsi.kontrola, najlepsi.stanoviste)])
                 {
                     pocetBodov += najlepsi.body;

                     // odstranujem vsetky zvysne vrcholy zo vstupu

                     for(int i = 1; i <= pocetStanovist; i++){
                         // Every stanoviste copy of the control is marked, so the same control
                         // can't be scored again at another stanoviste.
                         pouzitie[string.Format("{0}-{1}", najlepsi.kontrola, i)] = true;
                     }
                 }
                 najlepsieBody = pocetBodov;
                 najlepsiCas = aktualnyCas;
                 bool stiahni = false;
                 // stiahni is set when the closing time is less than tolerancia after arrival. For
                 // example, closing 515, arrival 510 and tolerancia 10 gives stiahni = true.
                 if (najlepsi.zatvorenie - aktualnyCas < tolerancia && najlepsi.zatvorenie > aktualnyCas) stiahni = true;
                 temp.Add(new Vysledok(najlepsi, aktualnyCas, stiahni));
                 aktualny = najlepsi;
                 if (pocetBodov == mozneBody) break;
            }

            foreach(Vysledok vrchol in temp)
            {
                najlepsieVysledkyFront.Add(vrchol);
            }
            // The backward phase continues from the last vertex reached and targets the finish.
            Dual(temp[temp.Count - 1].vrchol, koniec, zvysnyCas);
        }

        // dual funckia pre vypocet cez oboje

        void Dual(Vrchol start, Vrchol koniec, int zvysnyCas)
        {
            // This branch is reached when the front has arrived at the current rear endpoint with
            // all points. Front entries come first, then the rear stack popped from earliest to
            // latest time.
            if (start == koniec && pocetBodov == mozneBody)
            {
                // uz som vo finishi a body najdene

                // case 1 : najde skoro iba z predu

                for (int i = 0; i < najlepsieVysledkyFront.Count; i++)
                {
                    cestaCas.Add(najlepsieVysledkyFront[i]);
                }
                while (najlepsieVysledkyBack.Count > 0)
                {
                    cestaCas.Add(najlepsieVysledkyBack.Pop());
                }
            }
            else
            {
                // One call makes at most one front step and one rear step, then recurses with the
                // updated times and endpoints.
                Vrchol aktualny = start;
                Vrchol najlepsi = start;
                Vrchol posledny = start;
                int casIfNajlepsi = 0;
                // When the gap between the rear and front times is under dlzkaOkienka, or nothing
                // is left to collect, DualWork joins the halves instead of stepping.
                if((aktualnyCasRear - aktualnyCas < dlzkaOkienka) || (pocetBodov == mozneBody))
                {
                    // pokracujem vyberom z dar
                    DualWork(start, koniec);
                }
                else
                {

                    // enumerator front
                    foreach (KeyValuePair<string, int> suseda in aktualny.susedia)          
                    {
                        // Same lookahead selection as in FrontFirst, but a failed lookahead hands
                        // over to DualWork instead of picking a random neighbour.
                        int tempBody = najlepsieBody;
                        int tempTime = najlepsiCas;
                        FrontEnd(vrcholy[suseda.Key], suseda.Key, suseda.Value, aktualnyCas, pocetBodov, zvysnyCas);
                        if (!(tempBody == najlepsieBody && tempTime == najlepsiCas))
                        {
                            najlepsi = vrcholy[suseda.Key];
                            casIfNajlepsi = suseda.Value;
                        }

                    }
                    // DualWork handles the join from here on, so this call makes no further steps.
                    if(aktualnyCas == najlepsiCas)
                    {
                        DualWork(start, koniec);
                    }
                    else
                    {
                        // Here the tolerancia wait applies only to an unscored control; the
                        // scoring rule matches FrontFirst.
                        posledny = najlepsi;
                        aktualnyCas += casIfNajlepsi;

                        // prehladana cesta, ceka sa pokial sa kontrola neotvori

                        if (najlepsi.otvorenie > aktualnyCas && najlepsi.otvorenie < aktualnyCas + tolerancia && !pouzitie[String.Format("{0}-{1}", najlepsi.kontrola, najlepsi.stanoviste)]) aktualnyCas += tolerancia;
                        // Scoring marks all stanoviste copies of the control, as in FrontFirst.
                        if (najlepsi.otvorenie < aktualnyCas && najlepsi.zatvorenie > aktualnyCas && !pouzitie[String.Format("{0}-{1}", najlepsi.kontrola, najlepsi.stanoviste)])
                        {
                            pocetBodov += najlepsi.body;

                            // odstranujem vsetky zvysne vrcholy zo vstupu

                            for (int i = 1; i <= pocetStanovist; i++)
                            {
                                pouzitie[String.Format("{0}-{1}", najlepsi.kontrola, i)] = true;
                            }
                        }
                        najlepsieBody = pocetBodov;
                        najlepsiCas = aktualnyCas;
                        bool stiahni = false;
                        // stiahni is computed exactly as in FrontFirst.
                        if (najlepsi.zatvorenie - aktualnyCas < tolerancia && najlepsi.zatvorenie - aktualnyCas > 0) stiahni = true;
                        najlepsieVysledkyFront.Add(new Vysledok(najlepsi, aktualnyCas, stiahni));
                        // The rear step starts from the current rear endpoint, which is koniec.
                        aktualny = koniec;
                        // A front step that lands on the finish with all points makes the
                        // recursive call take the concatenation branch.
                        if (posledny == koniec && pocetBodov == mozneBody)
                        {
                            Dual(posledny, koniec, zvysnyCas);
                        }
                        else
                        {
                            // The same gap and points test as above is repeated after the front
                            // step moved aktualnyCas.
                            if((aktualnyCasRear - aktualnyCas < dlzkaOkienka) || (pocetBodov == mozneBody))
                            {
                                // pokracujem vyberom z dar
                                DualWork(posledny, koniec);
                            }
                            else
                            {
                                // enumerator rear
                                foreach (KeyValuePair<string, int> suseda in aktualny.jasomsused)
                                {
                                    // Self-loops are skipped, so the rear step always moves to a
                                    // different vertex.
                                    if (vrcholy[suseda.Key] == aktualny) continue;
                                    int tempBody = najlepsieBody;
                                    int tempTime = najlepsiCasRear;
                                    // BackEnd looks backwards in time from aktualnyCasRear and
                                    // prefers more points, or equal points at a later time.
                                    BackEnd(vrcholy[suseda.Key], suseda.Key, suseda.Value, aktualnyCasRear, pocetBodov, zvysnyCas);
                                    if (!(tempBody == najlepsieBody && tempTime == najlepsiCasRear))
                                    {
                                        najlepsi = vrcholy[suseda.Key];
                                        casIfNajlepsi = suseda.Value;
                                    }
                                }
                                // With no improving predecessor, the recursion retries with the
                                // advanced front and the same rear endpoint.
                                if(aktualnyCasRear == najlepsiCasRear)
                                {
                                    Dual(posledny, koniec, zvysnyCas);
                                }
                                else
                                {
                                    // The rear time moves back by the edge cost. If the control
                                    // closed just before that time, tolerancia more is subtracted:
                                    // for example, rear 600, closing 595 and tolerancia 10 gives
                                    // 590, which is inside the window.
                                    aktualnyCasRear -= casIfNajlepsi;

                                    // prehladana cesta, ceka sa pokial sa kontrola neotvori

                                    if (najlepsi.zatvorenie < aktualnyCasRear && najlepsi.zatvorenie > (aktualnyCasRear - tolerancia) && !pouzitie[String.Format("{0}-{1}", najlepsi.kontrola, najlepsi.stanoviste)]) aktualnyCasRear -= tolerancia;
                                    // Points count when the rear time lies strictly inside the
                                    // window, as on the front side.
                                    if (najlepsi.zatvorenie > aktualnyCasRear && najlepsi.otvorenie < aktualnyCasRear && !pouzitie[String.Format("{0}-{1}", najlepsi.kontrola, najlepsi.stanoviste)])
                                    {
                                        pocetBodov += najlepsi.body;

                                        // odstranujem vsetky zvysne vrcholy zo vstupu

                                        for (int i = 1; i <= pocetStanovist; i++)
                                        {
                                            pouzitie[String.Format("{0}-{1}", najlepsi.kontrola, i)] = true;
                                        }
                                    }
                                    najlepsieBody = pocetBodov;
                                    najlepsiCasRear = aktualnyCasRear;
                                    stiahni = false;
                                    // This is the front-side stiahni test, applied to the rear
                                    // time.
                                    if (najlepsi.zatvorenie - aktualnyCasRear < tolerancia && najlepsi.zatvorenie - aktualnyCasRear > 0) stiahni = true;
                                    najlepsieVysledkyBack.Push(new Vysledok(najlepsi, aktualnyCasRear, stiahni));
                                    // The chosen predecessor becomes the new rear endpoint for the
                                    // next call.
                                    Dual(posledny, najlepsi, zvysnyCas);
                                }
                            }
                        }
                    }
                }
            }
        }

        // pracovna funkcia duala

        void DualWork(Vrchol start, Vrchol koniec)
        {
            // The join uses a fresh stack, so a failed earlier attempt leaves nothing behind in
            // it.
            dualVysledky = new Stack<Vysledok>();
            // clear vsetky koniec start

            foreach (KeyValuePair<string, Vrchol> entry in vrcholy)
            {
                // All scoring marks are cleared here, because DFS uses pouzitie only as the set of
                // vertices on its current path.
                pouzitie[entry.Key] = false;
            }

            Vrchol konecik = koniec;

            // Setting the best time one above aktualnyCasRear lets DFS accept arrivals up to and
            // including the rear time.
            najlepsiCas = aktualnyCasRear + 1;
            pomHash = String.Format("{0}-{1}", konecik.kontrola, konecik.stanoviste);
            // The time budget is the gap between the two halves; DFS starts the clock at the front
            // time.
            DFS(start, koniec, aktualnyCasRear - aktualnyCas, aktualnyCas);
            // A non-empty stack holds the earliest join found, with start on top.
            if (dualVysledky.Count > 0)
            {
                for (int i = 0; i < najlepsieVysledkyFront.Count; i++)
                {
                    cestaCas.Add(najlepsieVysledkyFront[i]);
                }
                // The join path begins at the vertex the front list ends with, so the duplicate
                // entry is dropped.
                if (najlepsieVysledkyFront[najlepsieVysledkyFront.Count - 1].vrchol == dualVysledky.Peek().vrchol) dualVysledky.Pop();

                while (dualVysledky.Count > 0)
                {
                    cestaCas.Add(dualVysledky.Pop());
                }
                while (najlepsieVysledkyBack.Count > 0)
                {
                    cestaCas.Add(najlepsieVysledkyBack.Pop());
                }
            }
            else
            {
                // When both halves are used up, the call ends without adding anything to cestaCas.
                if(najlepsieVysledkyFront.Count == 0 && najlepsieVysledkyBack.Count == 0)
                {
                    return;
                }
                // If no join is found, the longer side loses its last step and the search tries
                // again from the earlier vertex and time; an emptied rear stack leaves the finish at
                // the race length. The recursion ends when both lists are empty.
                if (najlepsieVysledkyFront.Count > najlepsieVysledkyBack.Count)
                {
                    najlepsieVysledkyFront.Remove(najlepsieVysledkyFront[najlepsieVysledkyFront.Count - 1]);
                    if (najlepsieVysledkyFront.Count > 0)
                    {
                        start = najlepsieVysledkyFront[najlepsieVysledkyFront.Count - 1].vrchol;
                        aktualnyCas = najlepsieVysledkyFront[najlepsieVysledkyFront.Count - 1].time;
                    }
                    konecik = koniec;
                }
                else
                {
                    najlepsieVysledkyBack.Pop();
                    konecik = pomKoniec;
                    aktualnyCasRear = dlzkaTrvania;
                    if (najlepsieVysledkyBack.Count > 0)
                    {
                        konecik = najlepsieVysledkyBack.Peek().vrchol;
                        aktualnyCasRear = najlepsieVysledkyBack.Peek().time;
                    }
                }
                DualWork(start, konecik);
            }
        }

        // rekurzivna funkcia hl.prehladavania

        void DFS(Vrchol vychodzi, Vrchol hladany, int timeLeft, int aktualCas)
        {
            // This is a branch-and-bound search for the earliest arrival at hladany: any branch
            // already at or past the best time found is cut.
            if (aktualCas >= najlepsiCas) return;
            // A new best clears the stack and starts it with the target. The contains flag tells
            // each caller to push itself, so the stack rebuilds the path from the target back
            // towards the start.
            if (vychodzi == hladany && aktualCas <= najlepsiCas)
            {
                contains = true;
                dualVysledky.Clear();
                najlepsiCas = aktualCas;
                dualVysledky.Push(new Vysledok(vychodzi, aktualCas, false));
            }
            else
            {
                // The vertex is marked while it is on the path, so cycles are not followed.
                pouzitie[String.Format("{0}-{1}", vychodzi.kontrola, vychodzi.stanoviste)] = true;
                foreach (KeyValuePair<string, int> suseda in vychodzi.susedia)
                {
                    // An edge is taken only if it leaves strictly positive budget. For example,
                    // with timeLeft 30, an edge of 12 leaves 18, and an edge of 30 is skipped.
                    if (timeLeft - suseda.Value > 0 && !pouzitie[suseda.Key] && aktualCas < najlepsiCas)
                    {
                        DFS(vrcholy[suseda.Key], hladany, timeLeft - suseda.Value, aktualCas + suseda.Value);
                        // contains is true only when the child just set a new best, so this vertex
                        // is added to that path.
                        if (contains == true)
                        {
                            dualVysledky.Push(new Vysledok(vychodzi, aktualCas, false));
                            // Once the remaining budget is under dlzkaOkienka, the first
                            // improvement is accepted and the other neighbours are not tried.
                            if (timeLeft < dlzkaOkienka) return;
                        }
                    }
                    // The flag is reset after each neighbour, so it reflects only the latest
                    // child.
                    contains = false;
                }
                // If the best path currently runs through this vertex, the flag is restored so the
                // caller pushes itself too.
                if (dualVysledky.Count > 0 && dualVysledky.Peek().vrchol == vychodzi) contains = true;
                // The mark is removed on exit so other branches can pass through this vertex.
                pouzitie[String.Format("{0}-{1}", vychodzi.kontrola, vychodzi.stanoviste)] = false;
            }
        }

        // funkcie pre prechod z predu a zo zadu

        void FrontEnd(Vrchol start, string key, int casCesty, int aktualCas, int aktualBody, int zvysnyCas)
        {
            // This recursive lookahead takes time and points by value, so sibling branches don't
            // affect each other; only najlepsieBody and najlepsiCas are shared. It does not mark
            // vertices, so only controls already scored in pouzitie are excluded.
            aktualCas += casCesty;
            if (!pouzitie[key])
            {
                // Arrival strictly inside the window scores directly.
                if(aktualCas > start.otvorenie && aktualCas < start.zatvorenie)
                {
                    aktualBody += start.body;
                }
                else
                {
                    // Otherwise the control scores if waiting tolerancia reaches past the opening
                    // while arrival is still before closing.
                    if(aktualCas + tolerancia > start.otvorenie && aktualCas < start.zatvorenie)
                    {
                        aktualCas += tolerancia;
                        aktualBody += start.body;
                    }
                }
            }
            
            // The budget shrinks by the travel time. For example, a budget of 60 after an edge of
            // 20 leaves 40, so a next edge of 45 is not explored.
            zvysnyCas -= casCesty;
            foreach (KeyValuePair<string, int> suseda in start.susedia)
            {
                // Only neighbours whose edge costs strictly less than the remaining budget are
                // followed.
                if (suseda.Value < zvysnyCas) FrontEnd(vrcholy[suseda.Key], suseda.Key, suseda.Value, aktualCas, aktualBody, zvysnyCas);

                // The state is compared after each neighbour: more points win, and on equal points
                // the earlier time wins.
                if (aktualBody > najlepsieBody || (aktualBody == najlepsieBody && aktualCas < najlepsiCas))
                {
                    najlepsieBody = aktualBody;
                    najlepsiCas = aktualCas;
                }
            }
        }

        /// <summary>
        /// Mirrors FrontEnd backwards in time, walking jasomsused edges. It records a result only
        /// when a predecessor can't be followed within the budget, and prefers later times on equal
        /// points.
        /// </summary>
        void BackEnd(Vrchol koniec, string key, int casCesty, int aktualCas, int aktualBody, int zvysnyCas)
        {
            // Time decreases by the edge cost, because the walk goes from the finish towards the
            // start.
            aktualCas -= casCesty;
            if (!pouzitie[key])
            {
                if(aktualCas > koniec.otvorenie && aktualCas < koniec.zatvorenie)
                {
                    aktualBody += koniec.body;
                }
                else
                {
                    // On this side, tolerancia is subtracted when arrival is after opening and
                    // removing it still leaves the time before closing.
                    if(aktualCas > koniec.otvorenie && aktualCas - tolerancia < koniec.zatvorenie)
                    {
                        aktualCas -= tolerancia;
                        aktualBody += koniec.body;
                    }
                }
            }
            
            zvysnyCas -= casCesty;
            foreach (KeyValuePair<string, int> suseda in koniec.jasomsused)
            {
                // A followed predecessor records nothing here; the check happens deeper in the
                // recursion.
                if (suseda.Value < zvysnyCas) BackEnd(vrcholy[suseda.Key], suseda.Key, suseda.Value, aktualCas, aktualBody, zvysnyCas);

                else
                {
                    // A tie in points goes to the later time, since a later rear time leaves more
                    // room for the front half.
                    if (aktualBody > najlepsieBody || (aktualBody == najlepsieBody && aktualCas > najlepsiCasRear))
                    {
                        najlepsieBody = aktualBody;
                        najlepsiCasRear = aktualCas;
                    }
                }
            }
        }
    
        // funkcia pocitania podla bodov

        void VypocetPodlaBodov(Vrchol start, Vrchol koniec, int vybraneBody)
        {
            // Collects the controls worth vybraneBody, builds every stanoviste assignment and
            // keeps the best-scoring order in cestaBody.
            poradia = new List<List<Vrchol>>();
            HashSet<int> kontroly = new HashSet<int>();
            int pocet = 0;
            
            // priradenie kontrol do vyberu
           
            foreach (KeyValuePair<string, Vrchol> entry in vrcholy)
            {
                // Every stanoviste copy of a matching control is counted, which the division below
                // undoes.
                if (entry.Value.body == vybraneBody)
                {
                    pocet++;
                    kontroly.Add(entry.Value.kontrola);
                }
            }

            // Dividing by pocetStanovist turns the vertex count into the control count. For
            // example, 4 controls on 3 stanoviste give 12 vertices, then 4.
            pocet /= pocetStanovist;
            vyber = new Vrchol[pocet, pocetStanovist];
            for(int i = 0; i < pocet; i++)
	        {
                // Taking the minimum each time fills row i with the i-th smallest control number,
                // one column per stanoviste from 1 to pocetStanovist.
                int min = kontroly.Min();
                kontroly.Remove(min);
                for(int j = 0; j < pocetStanovist; j++)
	            {
                    vyber[i, j] = vrcholy[String.Format("{0}-{1}", min, j + 1)];
	            }
	        }

            // rekurzivna funkcia vytvarania kombinacii

            StringBuilder h = new StringBuilder(); 
            // VytvorKombinacie fills poradia with pocetStanovist^pocet orders; 3 stanoviste and 4
            // controls already give 81.
            VytvorKombinacie(pocetStanovist, pocet, h);

            // zakomponovanie startu a cielu

            foreach (List<Vrchol> list in poradia)
            {
                // enumerator pouzitie

                 foreach (KeyValuePair<string, Vrchol> entry in vrcholy)
                {
                    pouzitie[entry.Key] = false;
                }

                // posradene iteracne vytvorenie cesty

                 najlepsieBody = 0;
                 aktualnyCas = 0;
                 najlepsieVysledkyFront = new List<Vysledok>();
                 PocitajPodlaVrcholov(list, vybraneBody);
                 // Only a strictly higher score replaces the kept path, so among equal scores the
                 // first order found stays.
                 if(najlepsieBody > bodyBody)
                 {
                     cestaBody.Clear();
                     bodyBody = najlepsieBody;
                     for (int i = 0; i < najlepsieVysledkyFront.Count; i++)
                     {
                         cestaBody.Add(najlepsieVysledkyFront[i]);
                     }
                 }
            }
        }

        // rekurzivna funkcia tvorby sady poradi

        void VytvorKombinacie(int pocetSt, int pocetK, StringBuilder hash)
        {
            // A complete string has one character per control, and character j gives control j's
            // stanoviste, counted from 1. For example, with 3 stanoviste and 2 controls the
            // strings run from "11" to "33", and "21" selects vyber[0,1] and vyber[1,0].
            if (pocetK == 0)
            {
                List<Vrchol> list = new List<Vrchol>();
                for (int j = 0; j < hash.Length; j++)
                {
                    // Each stanoviste is read back from a single character, so this encoding holds
                    // only while pocetSt is at most 9.
                    int value = Int32.Parse(hash[j].ToString());
                    list.Add(vyber[j,value - 1]);
                }
                poradia.Add(list);
            }
            else
            {
                for (int i = 0; i < pocetSt; i++)
                {
                    // Append returns the same builder, so every level shares one buffer; the digit
                    // is added before the call and removed after it to backtrack.
                    VytvorKombinacie(pocetSt, pocetK - 1, hash.Append(i + 1));
                    hash.Remove(hash.Length - 1, 1);
                }
            }    
        }

        /// <summary>
        /// Builds a leg-by-leg path start → controls by opening time → finish, adding points as
        /// legs are found. It leaves najlepsieBody at 0 and the lists empty when the finish can't
        /// be reached.
        /// </summary>
        void PocitajPodlaVrcholov(List<Vrchol> list, int vybraneBody)
        {
            najlepsieBody = 0;
            // The first slot holds the start and the last slot the finish; the slots in between
            // get the controls.
            Vrchol[] temp = new Vrchol[list.Count + 2];
            temp[0] = pomStart;
            temp[list.Count + 1] = pomKoniec;
            int length = list.Count;

            // prvotne zoradenie do poradia

            for (int i = 1; i <= length; i++)
            {
                int index = 0;
                // Int16.MaxValue acts as a sentinel larger than any opening time; orders by
                // opening, earliest first.
                int min = Int16.MaxValue;
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].otvorenie >= min) continue; 
                    index = j;
                    min = list[j].otvorenie;
                }
                temp[i] = list[index];
                // Removing the chosen vertex changes the caller's list, so the order stored in
                // poradia is empty after this call.
                list.Remove(list[index]);
            }
            // d is the last vertex reached. p is the target of the next leg and always equals i +
            // 1, because both rise together on failure and d becomes i + 1 on success.
            int d = 0;
            int p = d + 1;
            for (int i = 0; i < temp.Length - 1; i++)
            {
                // enumerator pouzitie

                 foreach (KeyValuePair<string, Vrchol> entry in vrcholy)
                {
                    pouzitie[entry.Key] = false;
                }

                // Each leg may use at most 8 edges, and the clock continues from the previous
                // leg's arrival.
                bool najdena = NajdiCestu(temp[d], temp[p], String.Format("{0}-{1}", temp[d].kontrola, temp[d].stanoviste), aktualnyCas, vybraneBody, 8);
                if (najdena == true)
                {
                    // The stack pops in forward order; each leg starts with the vertex the
                    // previous leg ended on, so that vertex appears twice.
                    while(najlepsieVysledkyBack.Count > 0)
                    {
                        najlepsieVysledkyFront.Add(najlepsieVysledkyBack.Pop());
                    }
                    aktualnyCas = najlepsiCas;
                    // On success, the reached target becomes the next start and the following slot
                    // the next target.
                    d = i + 1;
                    p = d + 1;
                }
                else
                {
                    // An unreachable control is skipped and the next one becomes the target, still
                    // from the same d.
                    if (p < temp.Length - 1)
                    {
                        p++;
                        najlepsieVysledkyBack.Clear();
                    }
                    else
                    {
                        // If even the finish can't be reached, the whole order is discarded with
                        // zero points.
                        najlepsieVysledkyFront.Clear();
                        najlepsieVysledkyBack.Clear();
                        najlepsieBody = 0;
                        return;
                    }
                }
            }   
        }

        // rekurzivne hladanie cesty medzi dvoma vrcholmi

        bool NajdiCestu(Vrchol start, Vrchol koniec, string hash, int aktualTime, int vybraneBody, int counter)
        {
            // Arriving after the target closes or after the race ends cuts the branch.
            if (aktualTime > koniec.zatvorenie || aktualTime > dlzkaTrvania)
            {
                return false;
            }
            // Success needs the same key and an arrival strictly inside the target's window. An
            // early arrival does not succeed and keeps searching onward from the target.
            if (start.kontrola == koniec.kontrola && start.stanoviste == koniec.stanoviste && aktualTime > koniec.otvorenie && aktualTime < koniec.zatvorenie)
            {
                najlepsiCas = aktualTime;
                najlepsieVysledkyBack.Push(new Vysledok(start, aktualTime, false));
                return true;
            }
            else
            {
                // The depth runs down from 8 to 0; the target is still accepted at 0, so a leg has
                // at most 8 edges.
                if (counter == 0) return false;
                // The vertex stays marked on success, which the caller undoes by clearing pouzitie
                // before the next leg.
                pouzitie[hash] = true;
                foreach (KeyValuePair<string, int> suseda in start.susedia)
                {
                    bool najdena = false;
                    if (!pouzitie[suseda.Key])
                    {
                        // The first path found is kept, not the shortest one.
                        najdena = NajdiCestu(vrcholy[suseda.Key], koniec, suseda.Key, aktualTime + suseda.Value, vybraneBody, counter - 1);
                    }
                    if (najdena == true)
                    {
                        // Points are added for vertices passed on the way whose window contains
                        // the time there; vertices with kontrola 0 and the leg's target are not
                        // counted here.
                        if (start.kontrola != 0 && start.otvorenie < aktualTime && start.zatvorenie > aktualTime) najlepsieBody += start.body;
                        najlepsieVysledkyBack.Push(new Vysledok(start, aktualTime, false));
                        return true;
                    }
                }
                // The mark is removed only when no neighbour led to the target.
                pouzitie[hash] = false;
            }
            return false;
        }

        // spocitanie bodov a casov vyslednych ciest

        public void NachystajVysledky()
        {
            // Reads pouzitie as created by PrevedVypocet, so this must run after that method has
            // set it up.
            foreach (KeyValuePair<string, Vrchol> entry in vrcholy)
            {
                pouzitie[entry.Key] = false;
            }
            casBody = 0;
            foreach (Vysledok vrchol in cestaCas)
            {
                string hash = String.Format("{0}-{1}", vrchol.vrchol.kontrola, vrchol.vrchol.stanoviste);
                // A control is counted once, the first time the path visits any of its stanoviste
                // copies inside the window, so repeated junction entries add nothing.
                if(vrchol.time > vrchol.vrchol.otvorenie && vrchol.time < vrchol.vrchol.zatvorenie && pouzitie[hash] != true)
                {
                    casBody += vrchol.vrchol.body;
                    for(int i = 1; i <= pocetStanovist; i++)
                    {
                        pouzitie[String.Format("{0}-{1}", vrchol.vrchol.kontrola, i)] = true;
                    }
                }
                // After the loop this holds the last entry's time; an empty path leaves casCas
                // with its earlier value.
                casCas = vrchol.time;
            }

            foreach (KeyValuePair<string, Vrchol> entry in vrcholy)
            {
                pouzitie[entry.Key] = false;
            }
            bodyBody = 0;
            foreach (Vysledok vrchol in cestaBody)
            {
                string hash = String.Format("{0}-{1}", vrchol.vrchol.kontrola, vrchol.vrchol.stanoviste);
                if (vrchol.time > vrchol.vrchol.otvorenie && vrchol.time < vrchol.vrchol.zatvorenie && pouzitie[hash] != true)
                {
                    bodyBody += vrchol.vrchol.body;
                    for (int i = 1; i <= pocetStanovist; i++)
                    {
                        pouzitie[String.Format("{0}-{1}", vrchol.vrchol.kontrola, i)] = true;
                    }
                }
                bodyCas = vrchol.time;
            }
        }
    }
}
