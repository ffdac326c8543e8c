/*
 * Pairs display text with an analog node number so a list box shows the text while its selected
 * item still carries the node.
 */
using System.Management;
using System.Windows.Forms;

namespace DevTool
{
    public class AnalogNodeListItem
    {
        public string value;
        public ANALOG_NODE_NUM _analogNode;

        public AnalogNodeListItem(string text, ANALOG_NODE_NUM analogNode)
        {
            value = text;
            _analogNode = analogNode;
        }

        override public string ToString()
        {
            return value;
        }
    }
}
