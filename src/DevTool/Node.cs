/*
 * Generic tree node holding a value and its children in order, with no parent link.
 */
using System.Collections.Generic;

namespace DevTool
{
    /// <summary>
    /// A tree node holding a value and a list of child nodes.
    /// </summary>
    class Node<T> // T = type of Value to put in Node
    {
        public T Value;
        public LinkedList<Node<T>> Children = new LinkedList<Node<T>>();
    }
}
