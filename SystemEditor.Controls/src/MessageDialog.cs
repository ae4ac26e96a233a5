/*
 * Shows a modal message box built from a private inner form, with a caption, an optional icon, any
 * number of labelled buttons and an optional check box. Every public property of MessageDialog
 * reads or writes a field or control of that single inner form, so settings carry over from one
 * call to the next. On each show, the form clears its controls, picks a width by measuring the
 * message text at a few candidate widths, and then places the icon, message, check box and
 * buttons. It returns the 1-based index of the clicked button, or 0 when the form closes any other
 * way.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    public class MessageDialog : Component
    {
        /// <summary>
        /// Rebuilds its whole layout on every ShowDialog call from the public fields below, which
        /// the outer component fills in.
        /// </summary>
        class DialogForm : Dialog
        {
            #region Private Fields

            /// <summary>
            /// The icon size and icon gap stay in raw pixels, while the other spacing constants go
            /// through ScaleRate in the properties below.
            /// </summary>
            const int ICON_SIZE = 32;
            const int ICON_SPACE = 16;
            const int TEXT_PADDING = 16;
            const int BUTTON_SAPCE = 6;
            const int CHECK_PADDING_TOP = 12;
            const int CHECK_PADDING_BOTTOM = 6;
            const int BUTTON_WIDTH = 75;
            const int BUTTON_HEIGHT = 23;
            const int PADDING_H = 11;
            const int PADDING_V = 11;
            /// <summary>
            /// Fractions of the working-area width that CalculateSize tries in turn as the dialog
            /// width. A working area 1920 pixels wide gives 1152, 1440 and 1728.
            /// </summary>
            const double WIDTH_RATE_1 = 0.6;
            const double WIDTH_RATE_2 = 0.75;
            const double WIDTH_RATE_3 = 0.9;

            #endregion

            #region Private Properties

            /// <summary>
            /// Each scaled size is cut toward zero. With ScaleRate 1.5, BUTTON_HEIGHT 23 becomes
            /// 34.
            /// </summary>
            int ButtonHeight { get { return (int)(ScaleRate * BUTTON_HEIGHT); } }
            int ButtonWidth { get { return (int)(ScaleRate * BUTTON_WIDTH); } }
            int TextPadding { get { return (int)(ScaleRate * TEXT_PADDING); } }
            int ButtonSpace { get { return (int)(ScaleRate * BUTTON_SAPCE); } }
            int CheckPaddingTop { get { return (int)(ScaleRate * CHECK_PADDING_TOP); } }
            int CheckPaddingBottom { get { return (int)(ScaleRate * CHECK_PADDING_BOTTOM); } }

            #endregion

            #region Public Fields

            double ScaleRate = 1;
            /// <summary>
            /// The 1-based index of the chosen button. Its value before showing also decides which
            /// button OnShown focuses, so it works as the default button.
            /// </summary>
            public int SelectedButton = 1;
            /// <summary>
            /// One empty label by default, so an unconfigured dialog shows a single blank button.
            /// </summary>
            public string[] Buttons = { string.Empty };
            public PictureBox IconBox = new PictureBox();
            public CheckBox CheckBox = new CheckBox();
            public OptionAlignment CheckBoxAlign;
            public HorizontalAlignment ButtonAlign = HorizontalAlignment.Center;
            public Label Message = new Label();
            /// <summary>
            /// A positive width is added as the first candidate width and also sets a lower bound.
            /// The height is only a lower bound.
            /// </summary>
            public Size ProposedSize = Size.Empty;

            #endregion

            #region Constructor

            public DialogForm()
            {
                this.FormBorderStyle= FormBorderStyle.FixedDialog;
                this.MinimizeBox = this.MaximizeBox = false;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.ShowInTaskbar = false;

                CheckBox.Font = Font = SystemFonts.MessageBoxFont;
                // ScaleRate is the DPI relative to 96, times the ratio of the message-box font
                // size to the dialog font size. At 144 DPI with equal font sizes, it comes to 1.5.
                ScaleRate = CreateGraphics().DpiX / 96f * Font.Size / SystemFonts.DialogFont.Size;
                int paddingH = (int)(ScaleRate * PADDING_H);
                int paddingV = (int)(ScaleRate * PADDING_V);
                Padding = new Padding(paddingH, paddingV, paddingH, paddingV);

                CheckBox.Visible = false;
                // With AutoSize off, the size that CalculateSize gives the label stays as set.
                Message.AutoSize = false;
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// The order matters here. Icon visibility must be set before CalculateSize and
            /// ArrangeControls read it, and Controls.Clear removes the controls added by an earlier
            /// show.
            /// </summary>
            public int ShowDialog(IWin32Window owner)
            {
                IconBox.Visible = IconBox.Image != null;
                Controls.Clear();
                CalculateSize();
                ArrangeControls();
                DialogResult result = base.ShowDialog(owner);
                // Every generated button closes the form with OK, so any other result, such as
                // closing through the close box, gives 0.
                if (result != DialogResult.OK) return 0;
                return SelectedButton;
            }

            public int ShowDialog()
            {
                return ShowDialog(null);
            }

            #endregion

            #region Private Methods

            // 计算对话框大小
            void CalculateSize()
            {
                // 计算高度和最小宽度
                int width = Size.Width - ClientSize.Width + Padding.Horizontal;
                // Starts from the frame size plus padding, one button row and the gap between the
                // text and the buttons.
                int height = Size.Height - ClientSize.Height + Padding.Vertical + ButtonHeight + TextPadding;
                // The width the button row needs. For example, 3 buttons at width 75 with spacing
                // 6 take 3*81-6 = 237 pixels, plus the frame and padding.
                int buttonWidth = (ButtonWidth + ButtonSpace) * Buttons.Length - ButtonSpace + width;
                CheckBox.Size = CheckBox.PreferredSize;
                // The icon column is added after the button width is taken, because buttons span
                // the full width while the text sits beside the icon.
                if (IconBox.Visible) width += ICON_SIZE + ICON_SPACE;
                // A check box above the buttons uses the top gap. A check box below them uses the
                // bottom gap.
                if (CheckBox.Visible && CheckBoxAlign == OptionAlignment.AboveButtons)
                {
                    height += CheckBox.Size.Height + CheckPaddingTop;
                }
                else if (CheckBox.Visible)
                {
                    height += CheckBox.Size.Height + CheckPaddingBottom;
                }

                // The check box needs the icon column too, since ArrangeControls aligns an
                // above-buttons check box with the text.
                int checkWidth = CheckBox.PreferredSize.Width + width;
                int minWidth = Math.Max(
                    ProposedSize.Width, SystemInformation.MinimumWindowSize.Width);
                minWidth = Math.Max(minWidth, buttonWidth);
                if (CheckBox.Visible) minWidth = Math.Max(minWidth, checkWidth);
                int minHeight = Math.Max(height, ProposedSize.Height);

                // 计算宽度
                int workingHeight = SystemInformation.WorkingArea.Height;
                int width1 = (int)(SystemInformation.WorkingArea.Width * WIDTH_RATE_1);
                int width2 = (int)(SystemInformation.WorkingArea.Width * WIDTH_RATE_2);
                int width3 = (int)(SystemInformation.WorkingArea.Width * WIDTH_RATE_3);
                int[] widths = { 0, width1, width2, width3 };
                if (ProposedSize.Width > 0) widths[0] = minWidth;
                // Tries the candidate widths from narrowest to widest and keeps the first one
                // whose wrapped text height still fits the working area. The widest candidate is
                // always accepted, even if the text overflows.
                for (int i = 0; i < widths.Length; i++)
                {
                    // Skips the zero entry when no proposed width is set, and any candidate too
                    // narrow to leave room for text.
                    if (widths[i] - width < 1) continue;
                    Size size = TextRenderer.MeasureText(
                        Message.Text, Font, new Size(widths[i] - width, 0), TextFormatFlags.WordBreak);
                    if (i == widths.Length - 1 || size.Height + height < workingHeight)
                    {
                        Message.Size = size;
                        int messageHeight = Message.Height;
                        // The content row is at least as tall as the icon, so a one-line message
                        // still leaves room for it.
                        if (IconBox.Visible && messageHeight < ICON_SIZE) messageHeight = ICON_SIZE;
                        // The width follows the measured text width, which can be smaller than the
                        // candidate, but it never goes below minWidth.
                        this.Width = Math.Max(Message.Width + width, minWidth);
                        this.Height = Math.Max(messageHeight + height, minHeight);
                        break;
                    }
                }
            }

            // 排列对话框中的控件
            void ArrangeControls()
            {
                int x = Padding.Left;
                int y = Padding.Top;
                if (IconBox.Visible)
                {
                    IconBox.Bounds = new Rectangle(x, y, ICON_SIZE, ICON_SIZE);
                    Controls.Add(IconBox);
                    x += ICON_SIZE + ICON_SPACE;
                    // Centres a short message against the icon. A 32-pixel icon with a 16-pixel
                    // message moves the text down by 8.
                    if (Message.Height < IconBox.Height) y += (IconBox.Height - Message.Height) / 2;
                }
                Message.Location = new Point(x - 2, y);
                Controls.Add(Message);
                if (CheckBox.Visible && CheckBoxAlign == OptionAlignment.AboveButtons)
                {
                    // Measured upward from the bottom edge: first the button row, then the gap,
                    // then the check box.
                    y = ClientSize.Height - Padding.Bottom - ButtonHeight - CheckPaddingTop - CheckBox.Height;
                    CheckBox.Location = new Point(x, y);
                    Controls.Add(CheckBox);
                    y = CheckBox.Bottom + CheckPaddingTop;
                }
                else if (CheckBox.Visible)
                {
                    // Below the buttons, the check box aligns with the left padding rather than
                    // the text column.
                    CheckBox.Location = new Point(
                        Padding.Left, ClientSize.Height - Padding.Bottom - CheckBox.Height);
                    Controls.Add(CheckBox);
                    y = ClientSize.Height - Padding.Bottom - CheckBox.Height - CheckPaddingBottom - ButtonHeight;
                }
                else y = ClientSize.Height - Padding.Bottom - ButtonHeight;
                // The total width of the button row, which the three alignment branches use to
                // find its starting x.
                int width = (ButtonWidth + ButtonSpace) * Buttons.Length - ButtonSpace;
                if (ButtonAlign == HorizontalAlignment.Left)
                {
                    x = Padding.Left;
                }
                else if (ButtonAlign == HorizontalAlignment.Right)
                {
                    x = ClientSize.Width - Padding.Right - width;
                }
                else
                {
                    // Centring uses the full client width and ignores the padding.
                    x = (ClientSize.Width - width) / 2;
                }
                for (int i = 0; i < Buttons.Length; i++)
                {
                    Button button = new Button();
                    button.Bounds = new Rectangle(x, y, ButtonWidth, ButtonHeight);
                    button.Text = Buttons[i];
                    // The 1-based Tag links each button to SelectedButton for OnButtonClick and
                    // OnShown.
                    button.Tag = i + 1;
                    button.Click += OnButtonClick;
                    // Clicking any button closes the modal form with OK, and the Click handler
                    // records which one was clicked.
                    button.DialogResult = DialogResult.OK;
                    Controls.Add(button);
                    x += ButtonWidth + ButtonSpace;
                }
            }

            // 按钮被点击
            private void OnButtonClick(object sender, EventArgs e)
            {
                Button button = sender as Button;
                // Only the generated buttons get this handler, so Tag always holds an int here.
                SelectedButton = (int)button.Tag;
            }

            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                foreach (Control control in Controls)
                {
                    // Only the buttons get a Tag here. If SelectedButton matches no button, such
                    // as 0 or a number past the last one, nothing is focused explicitly.
                    if (control.Tag != null && (int)control.Tag == SelectedButton)
                    {
                        control.Focus();
                        break;
                    }
                }
            }

            #endregion
        }

        #region Public Enumerations

        /// <summary>
        /// Both CalculateSize and ArrangeControls test only for AboveButtons, so any other value is
        /// laid out below the buttons.
        /// </summary>
        public enum OptionAlignment
        {
            /// <summary>
            /// 放在按钮上方
            /// </summary>
            AboveButtons,
            /// <summary>
            /// 放在按钮下方
            /// </summary>
            UnderButtons,
        }

        #endregion

        #region Private Fields

        // 对话框
        DialogForm Dialog = new DialogForm();

        #endregion

        #region Constructors

        /// <summary>
        /// 初始化MessageDialog类的新实例
        /// </summary>
        public MessageDialog()
        {
        }

        /// <summary>
        /// 初始化MessageDialog类的新实例
        /// </summary>
        /// <param name="message">消息</param>
        /// <param name="caption">标题</param>
        /// <param name="icon">图标</param>
        /// <param name="buttons">按钮</param>
        public MessageDialog(string message, string caption, Image icon, params string[] buttons)
        {
            // Each assignment goes straight into the inner form. With no button arguments, the
            // params array is empty, no buttons are created, and the result can only be 0.
            Caption = caption;
            Message = message;
            Icon = icon;
            Buttons = buttons;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 标题
        /// </summary>
        [DefaultValue(null)]
        public string Caption { get { return Dialog.Text; } set { Dialog.Text = value; } }

        /// <summary>
        /// 消息
        /// </summary>
        [DefaultValue(null)]
        public string Message { get { return Dialog.Message.Text; } set { Dialog.Message.Text = value; } }

        /// <summary>
        /// 图标
        /// </summary>
        [DefaultValue(null)]
        public Image Icon { get { return Dialog.IconBox.Image; } set { Dialog.IconBox.Image = value; } }

        /// <summary>
        /// 可以取消
        /// </summary>
        [DefaultValue(true)]
        public bool Cancelable { get { return Dialog.CloseBox; } set { Dialog.CloseBox = value; } }

        /// <summary>
        /// 显示选项
        /// </summary>
        [DefaultValue(false)]
        public bool OptionVisible { get { return Dialog.CheckBox.Visible; } set { Dialog.CheckBox.Visible = value; } }

        /// <summary>
        /// 选项文本
        /// </summary>
        [DefaultValue(null)]
        public string OptionText { get { return Dialog.CheckBox.Text; } set { Dialog.CheckBox.Text = value; } }

        /// <summary>
        /// 选项是否被选中
        /// </summary>
        [DefaultValue(false)]
        public bool OptionChecked { get { return Dialog.CheckBox.Checked; } set { Dialog.CheckBox.Checked = value; } }

        /// <summary>
        /// 选项对齐方式
        /// </summary>
        [DefaultValue(OptionAlignment.AboveButtons)]
        public OptionAlignment OptionAlign
        {
            get { return Dialog.CheckBoxAlign; }
            set { Dialog.CheckBoxAlign = value; }
        }

        /// <summary>
        /// 按钮对齐方式
        /// </summary>
        [DefaultValue(HorizontalAlignment.Center)]
        public HorizontalAlignment ButtonAlign
        {
            get { return Dialog.ButtonAlign; }
            set { Dialog.ButtonAlign = value; }
        }

        /// <summary>
        /// 按钮
        /// </summary>
        [DefaultValue(null)]
        public string[] Buttons { get { return Dialog.Buttons; } set { Dialog.Buttons = value; } }

        /// <summary>
        /// 默认按钮
        /// </summary>
        [DefaultValue(1)]
        public int DefaultButton { get { return Dialog.SelectedButton; } set { Dialog.SelectedButton = value; } }

        /// <summary>
        /// 建议对话框大小
        /// </summary>
        public Size ProposedSize { get { return Dialog.ProposedSize; } set { Dialog.ProposedSize = value; } }

        /// <summary>
        /// 边框边距
        /// </summary>
        public Padding Padding { get { return Dialog.Padding; } set { Dialog.Padding = value; } }

        /// <summary>
        /// 是否在任务栏上显示
        /// </summary>
        [DefaultValue(false)]
        public bool ShowInTaskbar { get { return Dialog.ShowInTaskbar; } set { Dialog.ShowInTaskbar = value; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <param name="owner">对话框的所有者</param>
        /// <returns>选择的按钮。0表示取消</returns>
        public int ShowDialog(IWin32Window owner)
        {
            // Passes the owner through and returns the inner form's index result unchanged.
            return Dialog.ShowDialog(owner);
        }

        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <returns>选择的按钮。0表示取消</returns>
        public int ShowDialog()
        {
            return Dialog.ShowDialog(null);
        }

        #endregion
    }
}
