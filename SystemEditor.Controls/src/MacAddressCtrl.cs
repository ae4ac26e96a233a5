/*
 * Presents a MAC address as six borderless two-character text boxes separated by five colon
 * labels, all hosted inside one bordered TextBox. The Text property joins the boxes with colons on
 * read and splits an assigned string back into them on write. Box_KeyPress filters and steers each
 * keystroke: it pads a box on a separator, moves focus between neighbouring boxes and overwrites
 * characters once a box holds two. Validation events from the inner boxes are raised again through
 * this control's own events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
	/// <summary>
	/// Summary description for MacAddressCtrl.
	/// </summary>
	public class MacAddressCtrl : TextBox
	{
        //Constant Definitions
        private const int BOXWIDTH = 14;
        private const int LABELWIDTH = 9;
        //---Private Members
        private TextBox[] Box;
        private Label[] Label;

        public MacAddressCtrl()
        {
            InitializeComponent();
        }

        protected override void OnGotFocus(EventArgs e)
        {
			// Focus on the outer control is passed into a box: a point to the right of x = 69 in
			// client coordinates starts at the last box, and anything else starts at the first.
			if (this.PointToClient(MousePosition).X > 69)
                Box[5].Focus();
			else
				Box[0].Focus();
        }

        //---Public Methods
        public override string Text
        {
            get
            {
                // Always yields six groups and five colons, e.g. "00:1A:2B:3C:4D:5E", even when a
                // box is empty or holds one character.
                return Box[0].Text + ":" + Box[1].Text + ":" + Box[2].Text +
                       ":" + Box[3].Text + ":" + Box[4].Text + ":" + Box[5].Text;
            }
            set
            {
                //---If assigned a valid MAC address value
                if (value != "" && value != null)
                {
                    //---Convert all to upper case
                    string tmpStr = value.ToUpper();

                    //---Create tokenizer and assign values to text boxes
                    string[] tokens = tmpStr.Split(':', '-');
                    // Tokens beyond the sixth are ignored. With fewer than six tokens, tokens[i]
                    // throws, and the catch below then resets every box, including ones already
                    // filled.
                    try
                    {
                        for (int i = 0; i < Box.Length; i++)
                        {
                            Box[i].Text = tokens[i];
                        }
                    }
                    catch(System.Exception)
                    {
                        for (int i = 0; i < Box.Length; i++)
                        {
                            Box[i].Text = "0";
                        }
                    }
                }
                else
                {
                    //---Clear the control
                    foreach (TextBox tb in Box)
                    {
                        // Null or empty input resets each box to "00", whereas a short address in
                        // the branch above leaves "0" in each box.
                        tb.Text = "00";
                    }
                }
            }
        }

		/// <summary>
		/// Raised once per inner box, with that box as sender, rather than once for the whole
		/// address.
		/// </summary>
		public event EventHandler Validated;
		public event CancelEventHandler Validating;

        /// <summary>
        /// Box i sits at x = i*23+6 and is 14 wide, and label i sits at i*23+19, so label 0 covers
        /// 19–28, between box 0 (6–20) and box 1 (29–43).
        /// </summary>
        private void InitializeComponent()
        {
            //---Initializations
            this.Box = new TextBox[6];
            this.Label = new Label[5];

            this.SuspendLayout();

            //---Label instantiation
            for (int i = 0; i < Label.Length; i++)
            {
                Label[i] = new Label();
                Label[i].Text = ":";
                Label[i].Location = new Point(i * 23 + BOXWIDTH + 5, 2);
                Label[i].Size = new Size(LABELWIDTH, Height);
                Controls.Add(Label[i]);
            }

            //---Text box instantiation
            for (int i = 0; i < Box.Length; i++)
            {
                Box[i] = new TextBox();
                Box[i].CausesValidation = true;
                Box[i].BorderStyle = BorderStyle.None;
                Box[i].Location = new Point(i * 23 + 6, 2);
                Box[i].Size = new Size(BOXWIDTH, Height);
                Box[i].Text = "00";
                Box[i].TabIndex = i;
                Box[i].MaxLength = 2;
                Box[i].TextAlign = HorizontalAlignment.Center;
                Box[i].Enter += new EventHandler(Box_Enter);
                Box[i].Leave += new EventHandler(Box_Leave);
                Box[i].Validating += new CancelEventHandler(Box_Validating);
                Box[i].Validated += new EventHandler(Box_Validated);
                Box[i].KeyPress += new KeyPressEventHandler(Box_KeyPress);
                Controls.Add(Box[i]);
            }

            //---This Control initializations
            Name = "MacControl";
            Size = new Size(150, 21);
            BackColor = SystemColors.Window;
            BorderStyle = BorderStyle.Fixed3D;

            ResumeLayout(false);
        }

        private void Box_Validated(object sender, EventArgs e)
        {
			if (Validated != null)
				Validated(sender, e);
        }

        private void Box_Validating(object sender, CancelEventArgs e)
        {
			if (Validating != null)
				Validating(sender, e);
        }

        private void Box_Enter(object sender, EventArgs e)
        {
            //
            // This function left for potential use
            //
        }

        private void Box_Leave(object sender, EventArgs e)
        {
            //
            // This function left for potential use
            //
        }

        /// <summary>
        /// Setting Handled stops the TextBox from inserting the key itself. Keys typed into a box
        /// with fewer than two characters fall through and are inserted normally, limited by
        /// MaxLength 2.
        /// </summary>
        private void Box_KeyPress(object sender, KeyPressEventArgs e)
        {
            //---Assure only valid characters are sent
            if (!(e.KeyChar >= 'A' && e.KeyChar <= 'F') &&    //A-F
                !(e.KeyChar >= 'a' && e.KeyChar <= 'f') &&    //a-f
                e.KeyChar != '-' &&                           //'-'
                e.KeyChar != ':' &&                           //':'
                !char.IsDigit(e.KeyChar) && 				  //'0'-'9'
                !(e.KeyChar == 8))                            //backspace
            {
                e.Handled = true;
                return;
            }

			// get the current box index
			TextBox t = (TextBox)sender;
			int i;
			// After this loop, i is the index of the box that sent the key.
			for (i = 0; i < Box.Length; i++)
				if (Box[i] == t) break;

            //---On separator '-' or ':' fill as needed
            if (e.KeyChar == '-' || e.KeyChar == ':')
            {
                if (t.Text.Length == 0)
                    t.Text = "00";
                else if (t.Text.Length == 1)
                    t.Text = "0" + t.Text;

                //---Move forward one box if we are not on the last box
                if (i < Box.Length - 1)
                    Box[i + 1].Focus();
                else
                    t.SelectAll();
                e.Handled = true;
                return;
            }

            //---Pass backspace unchecked
            if (e.KeyChar == 8)
            {
                // Backspace in an empty box moves back to the previous box; otherwise the TextBox
                // deletes as usual.
                if (t.Text == "" && i > 0)
                    Box[i - 1].Focus();

                return;
            }

            //---Assure upper case
            e.KeyChar = char.ToUpper(e.KeyChar);

            //---Check if the text box is full
            if (t.Text.Length == 2)
            {
                //---If box has two characters check the potential character
                //   in is replace of the current character
                if (t.SelectionStart == 2)
                {
                    //---We are on the last character
                    //---Move ahead one box (if possible)
                    if (i < Box.Length - 1)
                    {
                        // With the caret past both characters, the key spills into the next box as
                        // its first character and keeps that box's second one. For example, typing
                        // "7" at the end of "AB" when the next box holds "CD" gives "7D", with the
                        // caret between the two characters.
                        Box[i + 1].Focus();

                        //---Place the potential similar char, opcode mask
						if (Box[i + 1].Text.Length != 2)
							  Box[i + 1].Text = e.KeyChar.ToString();
						  else
							  Box[i + 1].Text = String.Format("{0}{1}", e.KeyChar, Box[i + 1].Text[1]);
						  Box[i + 1].SelectionStart = 1;
                    }
                }
                else if (t.SelectionStart == 1)
                {
					// With the caret between the two characters, the key replaces the second one.
					t.Text = String.Format("{0}{1}", t.Text[0], e.KeyChar);
					t.SelectionStart = 2;
                }
                else
                {
                    // With the caret at the start, the key replaces the first character, or the
                    // whole text if both characters are selected.
                    if (t.SelectionLength == 2)
                        t.Text = e.KeyChar.ToString();
                    else
                        t.Text = String.Format("{0}{1}", e.KeyChar, t.Text[1]);

                    t.SelectionStart = 1;
                }

                e.Handled = true;
            }
        }
	}
}
