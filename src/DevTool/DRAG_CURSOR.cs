/*
 * Drag modes; DRAG_CURSOR_OFF is the first value, zero, so it is the default.
 */
using System.Windows.Forms;


namespace DevTool
{
    enum DRAG_CURSOR
    {
        DRAG_CURSOR_OFF,
        DRAG_CURSOR_LFT,
        DRAG_CURSOR_RHT,
        DRAG_TIME,
        DRAG_CHAN_WIDTH,
        DRAG_CHAN_HEIGHT,
        DRAG_CHAN_RANGE,
    };
}
