namespace DraraTra
{
    public class Vysledok
    {
        public Vrchol vrchol;
        public int time;
        public bool press;

        /// <summary>
        /// Records one stop, its time and whether it was visited.
        /// </summary>
        public Vysledok(Vrchol vrchol, int time, bool press)
        {
            this.vrchol = vrchol;
            this.time = time;
            this.press = press;
        }
    }
}
