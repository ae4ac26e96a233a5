/*
 * Builds a collapsible group: a header button carrying arrow images sits above a body panel, both
 * docked to the top. ResizeControl runs on the control's own resize, the body's resize and the
 * header's status and size changes, so toggling Expanded or growing the body reshapes the whole
 * group.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SystemEditor.Dalbevik {
    [Designer(typeof(SystemEditor.Controls.UserControlDesigner))]
    
    public class OptionsGroup : UserControl {
        private IContainer components;

        public OptionsGroup() {
            InitializeComponent();
        }
        
        [SystemEditor.Controls.Designable]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public BodyPanel Body {
            get {
                return body;
            }
        }
        public string Caption {
            get {
                return header.Text;
            }
            set {
                header.Text = value;
            }
        }
        public bool Expanded {
            get {
                return header.Expanded;
            }
            set { 
                header.Expanded = value;
            }
        }
        protected override void OnResize ( EventArgs e ) {
            base.OnResize( e );
            ResizeControl( this, e );
        }
        private void ResizeControl ( object sender, EventArgs e ) {
            Body.Visible = Expanded;
            // Height follows the header alone when collapsed and the body's bottom edge when
            // expanded: with Padding.Vertical 2 and Body.Bottom 108 it is 110, and collapsed with
            // a 12-pixel header it is 14.
            this.Height = Padding.Vertical + (Expanded ? Body.Bottom : header.Height);
        }
        protected override void Dispose( bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsGroup));
            this.ArrowImages = new System.Windows.Forms.ImageList(this.components);
            this.body = new SystemEditor.Dalbevik.BodyPanel();
            this.header = new GroupButton();
            this.SuspendLayout();
            // 
            // ArrowImages
            // 
            this.ArrowImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ArrowImages.ImageStream")));
            this.ArrowImages.TransparentColor = System.Drawing.Color.White;
            this.ArrowImages.Images.SetKeyName(0, "Rightward");
            this.ArrowImages.Images.SetKeyName(1, "Downward");
            // 
            // Body
            // 
            this.body.Dock = System.Windows.Forms.DockStyle.Top;
            this.body.Location = new System.Drawing.Point(1, 13);
            this.body.Name = "panel1";
            this.body.Size = new System.Drawing.Size(116, 95);
            this.body.TabIndex = 1;
            this.body.Resize += new System.EventHandler(ResizeControl);
            // 
            // Header
            // 
            this.header.AutoHeight = true;
            this.header.Dock = System.Windows.Forms.DockStyle.Top;
            this.header.Expanded = true;
            this.header.ImageList = this.ArrowImages;
            this.header.Location = new System.Drawing.Point(1, 1);
            this.header.Name = "Header";
            this.header.Size = new System.Drawing.Size(116, 12);
            this.header.TabIndex = 0;
            this.header.StatusChanged += new System.EventHandler(ResizeControl);
            this.header.SizeChanged += new System.EventHandler(ResizeControl);
            // 
            // OptionsGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.body);
            this.Controls.Add(this.header);
            this.Name = "OptionsGroup";
            this.Size = new System.Drawing.Size(118, 144);
            this.ResumeLayout(false);

        }

        private ImageList ArrowImages;
        private GroupButton header;
        private BodyPanel body;
    }
}
