/*
 * Holds one pair of integer x and y values as public, mutable fields.
 */
namespace DraraTra
{
    public class Suradnice
    {
        public int x;
        public int y;

        public Suradnice(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
