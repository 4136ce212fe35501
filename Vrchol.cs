/*
 * Holds integer values for one node plus its outgoing neighbor entries, where PridajSuseda records
 * each neighbor once, keyed by its kontrola and stanoviste, together with a dlzkaBehu value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraraTra
{
    public class Vrchol
    {
        public int kontrola;
        public int stanoviste;
        public int otvorenie;
        public int zatvorenie;
        public int body;
        public Dictionary<string, int> susedia;
        public Dictionary<string, int> jasomsused;
        /// <summary>
        /// Keeps the neighbor keys in the order they were added, alongside the matching entries in
        /// susedia.
        /// </summary>
        public List<string> kluceSusedov;

        public Vrchol(int kontrola, int stanoviste, int otvorenie, int zatvorenie, int body)
        {
            this.kontrola = kontrola;
            this.stanoviste = stanoviste;
            this.otvorenie = otvorenie;
            this.zatvorenie = zatvorenie;
            this.body = body;
            susedia = new Dictionary<string, int>();
            jasomsused = new Dictionary<string, int>();
            kluceSusedov = new List<string>();
        }

        public void PridajSuseda(int kontrola, int stanoviste, int dlzkaBehu)
        {
            // For kontrola 12 and stanoviste 3, the key is "12-3".
            string klucVrcholu = $"{kontrola}-{stanoviste}";
            // Dictionary.Add would throw on a repeated key, so a repeat returns early and the
            // first dlzkaBehu stays.
            if (kluceSusedov.Contains(klucVrcholu))
            {
                return; // Zabránenie duplikovaným kľúčom
            }
            susedia.Add(klucVrcholu, dlzkaBehu);
            kluceSusedov.Add(klucVrcholu);
        }
    }

}
