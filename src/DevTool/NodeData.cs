/*
 * An immutable row of the digital signal table, pairing a target, a signal name and its NODE_NUM;
 * the constructor sets the readonly fields once, and the lookups in LookupNodeInfo read them.
 */

namespace DevTool
{
    /// <summary>
    /// Assists with the table (array) lookup functionality
    /// </summary>
    internal class NodeData
    {
        public readonly GasketTargetType TargetType;
        public readonly string Name;
        public readonly NODE_NUM NodeNum;

        public NodeData(GasketTargetType targetType, string name, NODE_NUM nodeNum)
        {
            TargetType = targetType;
            Name = name;
            NodeNum = nodeNum;
        }

        #region OVERRIDDEN METHODS

        /// <summary>
        /// ToString override.
        /// </summary>
        /// <returns>ToString() of object as a string.</returns>
        public override string ToString()
        {
            // Produces the name, then the node and the target in brackets, ending in two spaces.
            return Name + ", [NODE_NUM=" + NodeNum.ToString() + "], [" + TargetType.ToString() + "]  ";
        }

        #endregion OVERRIDDEN METHODS
    }
}
