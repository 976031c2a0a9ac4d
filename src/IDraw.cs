using System.Drawing;

// Everything that a scene draws, in the order of its draw list.
interface IDraw
{
    void draw(Graphics g);
}
