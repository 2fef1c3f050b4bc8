using System.Collections.Generic;

namespace Collections
{
    /// <summary>
    /// A node of a tree that holds one value and the nodes added under it.
    /// </summary>
    public class TreeNode<T>
    {
        private readonly List<TreeNode<T>> children = new List<TreeNode<T>>();

        public TreeNode(T data)
        {
            Data = data;
        }

        public T Data { get; set; }

        public TreeNode<T> AddChild(T child)
        {
            TreeNode<T> node = new TreeNode<T>(child);
            children.Add(node);
            return node;
        }
    }
}
