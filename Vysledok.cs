namespace DraraTra
{
    public class Vysledok
    {
        public Vrchol vrchol;
        public int time;
        public bool press;

        /// <summary>
        /// Records one stop, its time and whether fewer than the allowed delay is left there
        /// before the control closes.
        /// </summary>
        public Vysledok(Vrchol vrchol, int time, bool press)
        {
            this.vrchol = vrchol;
            this.time = time;
            this.press = press;
        }
    }
}
