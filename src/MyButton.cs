/*
 * A Windows Forms button that never draws the dotted focus rectangle, with a component container
 * that is created in the constructor and disposed along with the control.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Digital_Signage
{
    public class MyButton : Button
    {
        private System.ComponentModel.IContainer components;

        public MyButton()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returning false hides focus cues even when the button gets focus from the keyboard.
        /// </summary>
        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
