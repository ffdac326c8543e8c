/*
 * Three vertical cursor kinds, LEFT, RIGHT and CONTEXT, numbered 0 to 2 by default.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevTool
{
    enum VERTICAL_CURSOR
    {
        LEFT,
        RIGHT,
        CONTEXT,
    }
}
