/*
 * Stacks controls top to bottom inside an owner control, using _vertical as a running y cursor:
 * each Add method places its controls at the cursor and moves it past them plus RowSpace. AddBlank
 * inserts an empty label only to push the cursor down. Group bars span the owner's width minus 20
 * and are resized whenever the owner's size changes, through the handler attached in the
 * constructor and moved by the Owner setter. Caculate is called after fields are added, giving
 * every SingleSetup found through a control's Tag the widest label width as its margin.
 */
using SystemEditor.Controls;
using System;

namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// 相当于在对话框中增设控件
    /// 使控件自动排列。
    /// </summary>
    public class ControlLayout
    {
        System.Windows.Forms.Control _owner;
        /// <summary>
        /// Y position for the next control; it starts at 0 and only grows, unless it is set through
        /// Vertical.
        /// </summary>
        int _vertical;
        /// <summary>
        /// Width given to the labels that AddFieldLabel creates.
        /// </summary>
        int _horizon = 50;
        int _rowSpace = 5;

        public ControlLayout(System.Windows.Forms.Control owner)
        {
            _owner = owner;
            _owner.SizeChanged += new EventHandler(Workspace_SizeChanged);
        }

        public int Horizon
        {
            get { return _horizon; }
            set { _horizon = value; }
        }

        public int Vertical
        {
            get { return _vertical; }
            set { _vertical = value; }
        }

        public int RowSpace
        {
            get { return _rowSpace; }
            set{  _rowSpace = value; }
        }

        public System.Windows.Forms.Control Owner
        {
            get { return _owner; }
            set
            {
                // Detaching with a new delegate works because delegates for the same method and
                // target compare equal; without it the old owner would keep calling the handler,
                // which resizes bars on the new owner.
                _owner.SizeChanged -= new EventHandler(Workspace_SizeChanged);
                _owner = value;
                _owner.SizeChanged += new EventHandler(Workspace_SizeChanged);
            }
        }

        ///<summary>
        /// 添加分组条
        ///</summary>
        public System.Windows.Forms.Control AddGroupBar(string caption)
        {
            // Trace with _vertical at 0 and RowSpace 5: the blank moves it to 10, the bar sits at
            // 10 with height 20, the cursor goes to 35, and the trailing blank brings it to 40.
            AddBlank(10);
            System.Windows.Forms.Control cGroup = new GroupBar(caption);

            cGroup.Location = new System.Drawing.Point(0, _vertical);
            cGroup.Size = new global::System.Drawing.Size(_owner.Width - 20, 20);
            _owner.Controls.Add(cGroup);
            _vertical = cGroup.Bottom + _rowSpace;

            AddBlank(5);
            return cGroup;
        }

        ///<summary>
        /// 添加分组条
        ///</summary>
        public System.Windows.Forms.Control AddGroupBar(Table table)
        {
            AddBlank(10);

            // A null table still produces a bar, with empty text and a null Tag.
            string strLabel = table != null ? table.Label : string.Empty;
            System.Windows.Forms.Control cGroup = new GroupBar(strLabel);

            cGroup.Location = new global::System.Drawing.Point(0, _vertical);
            cGroup.Size = new global::System.Drawing.Size(_owner.Width - 20, 20);
            _owner.Controls.Add(cGroup);
            _vertical = cGroup.Bottom + _rowSpace;

            AddBlank(5);
            cGroup.Tag = table;

            return cGroup;
        }

        ///<summary>
        /// 添加分组条
        ///</summary>
        public System.Windows.Forms.Control AddGroupBar(Group group)
        {
            AddBlank(10);

            string strLabel = group != null ? group.Label : string.Empty;
            System.Windows.Forms.Control cGroup = new GroupBar(strLabel);

            cGroup.Location = new global::System.Drawing.Point(0, _vertical);
            cGroup.Size = new global::System.Drawing.Size(_owner.Width - 20, 20);
            _owner.Controls.Add(cGroup);
            _vertical = cGroup.Bottom + _rowSpace;

            AddBlank(5);

            // The Tag lets later code find the group behind the bar.
            cGroup.Tag = group;

            return cGroup;
        }

        ///<summary>
        /// 添加SingleSetup控件（名称和编辑框组合控件）
        ///</summary>
        public SingleSetup AddSingleSetup(Field field)
        {
            SingleSetup single = new SingleSetup(field);

            if (single != null)
            {
                single.Parent = _owner;
                // Only Top is set here; horizontal placement and height come from SingleSetup
                // itself, and the cursor moves past its Bottom.
                single.Top = _vertical;

                _vertical = single.Bottom + _rowSpace;
            }
            else
            {
                throw new Exception("Maybe the Type of some field is null!");
            }
            return single;
        }

        /// <summary>
        /// Lays out one row: a label at x 10, a combo at x 80 (150 wide), a MHz unit label at 246
        /// and an edit button at 276. The combo and button are handed back through out parameters
        /// for the caller to fill and wire, and the result is always true.
        /// </summary>
        public bool AddPilot( Field field, out System.Windows.Forms.ComboBox combo, out ImageButton button )
        {
            System.Windows.Forms.Label lblName = new System.Windows.Forms.Label();

            #region Control Setup

            // Label
            // 
            lblName.Text = field.Label + ":";
            lblName.AutoSize = true;
            // Offset by 3 so the text lines up with the combo box on the same row.
            lblName.Location = new System.Drawing.Point(10, _vertical + 3);
            lblName.Size = new System.Drawing.Size(70, 20);
           
            // ComboBox
            //      
            combo = new System.Windows.Forms.ComboBox();
            combo.Location = new System.Drawing.Point(80, _vertical);
            combo.Size = new global::System.Drawing.Size(150, 20);
            combo.Sorted = false;

            // Label
            // 
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            label2.Text = "MHz";
            label2.Location = new System.Drawing.Point(246, _vertical + 3);
            label2.AutoSize = true;

            // ImageButton
            // 
            // 编辑按钮
            button = new ImageButton();
            button.Image = Properties.Resources.Image_Edit;
            button.Location = new System.Drawing.Point(276, _vertical);
            button.Size = new System.Drawing.Size(20, 20);

            #endregion

            _owner.Controls.Add(lblName);
            _owner.Controls.Add(combo);
            _owner.Controls.Add(label2);
            _owner.Controls.Add(button);

            // The row advance follows the label's bottom, which starts 3 below the cursor.
            _vertical = lblName.Bottom + _rowSpace;

            return true;
        }

        ///<summary>
        /// 在控件中加入填白
        ///</summary>
        public void AddBlank(int height)
        {
            // An empty label with no text reserves the vertical gap.
            System.Windows.Forms.Label lbl = new System.Windows.Forms.Label();
            lbl.Top = _vertical;
            lbl.Height = height;
            _vertical += height;
            _owner.Controls.Add(lbl);
        }

        ///<summary>
        /// 加入名称标签
        ///</summary>
        private System.Windows.Forms.Control AddFieldLabel(Field field)
        {
            // Bool fields get no separate label and null is returned; the type comparison ignores
            // case.
            if (field.Constraint.Type.ToLower() != "bool")
            {
                System.Windows.Forms.Control cLabel;
                cLabel = new System.Windows.Forms.Label();
                cLabel.Text = field.Label + ":";
                // _vertical is not advanced, so the editor placed next stays on this row.
                cLabel.Location = new global::System.Drawing.Point(10, _vertical);
                cLabel.Size = new global::System.Drawing.Size(Horizon, 20);
                _owner.Controls.Add(cLabel);

                return cLabel;
            }
            return null;
        }

        ///<summary>
        /// 调节控件长度
        ///</summary>
        public void Caculate()
        {
            if (_owner != null)
            {
                // Two passes: the first finds the widest label among SingleSetup tags and the
                // second applies it, so all editors start at one x. For example, label widths 60
                // and 85 give every SingleSetup a margin of 85.
                int nMaxWidth = 0;
                foreach (System.Windows.Forms.Control control in _owner.Controls)
                {
                    // Only controls whose Tag holds a SingleSetup take part; all others are
                    // skipped.
                    SingleSetup single = control.Tag as SingleSetup;
                    if (single != null)
                    {
                        nMaxWidth = Math.Max(single.LabelWidth, nMaxWidth);
                    }
                }

                foreach (System.Windows.Forms.Control control in _owner.Controls)
                {
                    SingleSetup single = control.Tag as SingleSetup;
                    if (single != null)
                    {
                        single.SetupMargin = nMaxWidth;
                    }
                }
            }
        }

        protected void Workspace_SizeChanged(object sender, EventArgs e)
        {
            // Suspending layout groups the width changes into a single layout pass at
            // ResumeLayout.
            _owner.SuspendLayout();

            foreach (System.Windows.Forms.Control control in _owner.Controls)
            {
                if (control is GroupBar)
                {
                    // Keeps the same 20-pixel right gap that the AddGroupBar methods give new
                    // bars.
                    control.Width = _owner.Width - 20;
                }
            }
            _owner.ResumeLayout();
        }
    }
}
