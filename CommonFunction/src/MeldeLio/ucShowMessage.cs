/*
 * Shows the message text in a label and hides the control once the timer has ticked down a set
 * number of times. Load and startShow both copy the message into the label, show it and start the
 * timer. Each tick lowers the counter until it reaches zero.
 */
using System;
using System.Windows.Forms;

namespace MeldeLio
{
    public partial class ucShowMessage : UserControl
    {
        public ucShowMessage()
        {
            InitializeComponent();
        }
        private int _iTimer;
        // The value last given to ITimer, which startShow counts down from again.
        private int _iStartTimer;

        public int ITimer
        {
            get { return _iTimer; }
            // Setting the count also stores it as the start value, so a later startShow repeats
            // the same duration.
            set { _iTimer = value; _iStartTimer = value; }
        }

        private string _sMessage;

        public string SMessage
        {
            get { return _sMessage; }
            set { _sMessage = value; }
        }

        /// <summary>
        /// The message is copied once at load, so setting SMessage afterwards has no effect until
        /// startShow runs.
        /// </summary>
        private void ucShowMessage_Load(object sender, EventArgs e)
        {
            lblMsg.Text = _sMessage;
            timer1.Enabled = true;
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // With no Interval set, the WinForms default of 100 ms applies. An ITimer of 30
                // therefore hides the control after about three seconds, and 0 or less hides it on
                // the first tick.
                _iTimer--;
                if (_iTimer <= 0)
                {
                    this.Visible = false;
                    timer1.Enabled = false;
                }
            }
            catch (Exception)
            {
                this.Visible = false;
            }
        }
        //開始顯示功能
        public void startShow() {
            // Shows the banner again for the ticks last given to ITimer.
            _iTimer = _iStartTimer;
            lblMsg.Text = _sMessage;
            this.Visible = true;
            timer1.Enabled = true;
        }
    }
}
