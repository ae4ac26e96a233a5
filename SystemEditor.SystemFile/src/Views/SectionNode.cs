/*
 * Mirrors a tree of Section objects as SectionNode objects and keeps them in step with a WinForms
 * TreeView. The constructor builds child nodes recursively from the sub-sections before any
 * TreeNode exists. BindTreeNode later attaches the whole subtree, one TreeNode per child, and sets
 * each TreeNode's Tag back to its SectionNode. After binding, Add, Insert, Remove, RemoveAt and
 * Clear on Items also update the TreeView.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SystemEditor.SystemFile.Views
{
    public class SectionNode
    {
        #region constructor

        public SectionNode(SystemDocument doc, Section sec)
        {
            _Doc = doc;
            _Section = sec;
            _Label = _Section.Label;
            _Items = new SectionNodes(this);
            
            // BuildItems is virtual and is called from this constructor, so an override in a
            // derived class runs before the derived constructor body has set its own fields.
            BuildItems();
        }

        #endregion

        #region protected fields

        protected Section _Section;
        protected SystemDocument _Doc;
        /// <summary>
        /// Null until BindTreeNode is called. Several members below check it and do nothing, or
        /// return defaults, while the node is unbound.
        /// </summary>
        protected TreeNode _BindNode;
        protected SectionNodes _Items;
        protected SectionNode _Parent;
        protected String _Label;
        protected SectionPage _Page;
        
        #endregion

        #region protected methods

        /// <summary>
        /// Adds one child per sub-section. Add sets each child's parent, and because nothing is
        /// bound yet, no TreeNode is created.
        /// </summary>
        protected virtual void BuildItems()
        {
            SectionNode sectionNode;
            foreach (Section section in _Section.Sections)
            {
                sectionNode = new SectionNode(_Doc, section);
                _Items.Add(sectionNode);
            }
        }

        #endregion

        #region public methods

        public virtual void PopupMenu(Point location)
        {
            
        }

        public void BindTreeNode(TreeNode node)
        {
            // Binding the same TreeNode again does nothing; binding a different one rebuilds all
            // child TreeNodes under it.
            if (node == null || ReferenceEquals(_BindNode, node)) return;
            _Items.BindTreeNode(node);
            _BindNode = node;
            node.Tag = this;
            node.Text = _Label;
            // The image is 1 for a node with children and 0 for a leaf, fixed at bind time; adding
            // or removing children later does not change it.
            node.ImageIndex = ImageIndex;
            node.SelectedImageIndex = ImageIndex;
        }


        public void Remove()
        {
            // Only the TreeNode is removed; this node stays in its parent's Items list unless it
            // is removed there as well.
            _BindNode.Remove();
        }

        public void SwitchTo()
        {
            if (_BindNode != null)
            {
                if (ReferenceEquals(_BindNode.TreeView.SelectedNode, _BindNode)) return;
                _BindNode.TreeView.SelectedNode = _BindNode;
            }
        }

        #endregion

        #region public properties

        public SystemDocument Document
        {
            get { return _Doc; }
        }

        public String Label
        {
            get { return _Label; }
            set 
            {
                // When the node is bound, the new label shows at once; otherwise it is applied at
                // the next BindTreeNode.
                if (_BindNode != null)
                {
                    _BindNode.Text = value;
                }
                _Label = value;
            }
        }

        public bool Selected
        {
            get
            {
                if (_BindNode == null) return false;
                return _BindNode.IsSelected;
            }
            // The assigned value is not checked: setting false also selects the bound node.
            set
            {
                if (_BindNode != null)
                {
                    _BindNode.TreeView.SelectedNode = _BindNode;
                }
            }
        }

        public Section Section
        {
            get { return _Section; }
        }

        public SectionPage Page
        {
            get { return _Page; }
            set { _Page = value; }
        }

        public SectionNodes Items
        {
            get { return _Items; }
        }

        public SectionNode Parent
        {
            get { return _Parent; }
        }

        public ImageList ImageList
        {
            get
            {
                if (_BindNode != null) return _BindNode.TreeView.ImageList;
                return null;
            }
        }

        public virtual int ImageIndex
        {
            get
            {
                if (Items.Count > 0)
                    return 1;
                return 0;
            }
        }

        #endregion

        #region class SectionNodes

        /// <summary>
        /// List of child nodes that copies each change into the TreeNode it is bound to. List
        /// positions and TreeNode positions match as long as every change goes through this class.
        /// </summary>
        public class SectionNodes : IList<SectionNode>
        {
            private TreeNode BindNode;
            private SectionNode _Owner;
            private List<SectionNode> _List = new List<SectionNode>();

            public SectionNodes(SectionNode owner)
            {
                this._Owner = owner;
            }

            /// <summary>
            /// Clears the existing child TreeNodes and recreates one per item, in list order.
            /// </summary>
            public void BindTreeNode(TreeNode parent)
            {
                BindNode = parent;
                parent.Nodes.Clear();

                TreeNode node;
                foreach (SectionNode item in this)
                {
                    node = new TreeNode();
                    parent.Nodes.Add(node);
                    item.BindTreeNode(node);
                }
            }

            #region IList<SectionNode> Members

            public int IndexOf(SectionNode item)
            {
                return _List.IndexOf(item);
            }

            public void Insert(int index, SectionNode item)
            {
                // The new child gets a fresh TreeNode, which is inserted at the same index in the
                // tree as in the list.
                item._Parent = _Owner;
                if (BindNode != null)
                {
                    TreeNode node = new TreeNode();
                    item.BindTreeNode(node);
                    BindNode.Nodes.Insert(index, node);
                }
                _List.Insert(index, item);
            }

            public void RemoveAt(int index)
            {
                if (BindNode != null)
                {
                    BindNode.Nodes.RemoveAt(index);
                }
                _List.RemoveAt(index);
            }

            public SectionNode this[int index]
            {
                get
                {
                    return _List[index];
                }
                // Replacing an item through the indexer changes only the list; neither the
                // TreeView nor the new item's parent is updated.
                set
                {
                    _List[index] = value;
                }
            }

            #endregion

            #region ICollection<SectionNode> Members

            public void Add(SectionNode item)
            {
                item._Parent = _Owner;
                if (BindNode != null)
                {
                    TreeNode node = new TreeNode();
                    item.BindTreeNode(node);
                    BindNode.Nodes.Add(node);
                }
                _List.Add(item);
            }

            public void Clear()
            {
                if (BindNode != null)
                {
                    // Removed items keep their parent and bound TreeNode references.
                    BindNode.Nodes.Clear();
                }

                _List.Clear();
            }

            public bool Contains(SectionNode item)
            {
                return _List.Contains(item);
            }

            public void CopyTo(SectionNode[] array, int arrayIndex)
            {
                _List.CopyTo(array, arrayIndex);
            }

            public int Count
            {
                get { return _List.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public bool Remove(SectionNode item)
            {
                // The TreeNode is removed only if it is actually a child of the bound node. The
                // list removal happens either way, and its result is returned.
                if (BindNode != null && item != null && item._BindNode != null && BindNode.Nodes.Contains(item._BindNode))
                {
                    BindNode.Nodes.Remove(item._BindNode);
                }

                return _List.Remove(item);
            }

            #endregion

            #region IEnumerable<SectionNode> Members

            public IEnumerator<SectionNode> GetEnumerator()
            {
                return _List.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _List.GetEnumerator();
            }

            #endregion
        }

        #endregion
    }
}
