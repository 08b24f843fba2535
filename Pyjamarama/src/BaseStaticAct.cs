using System;
using System.Timers;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama
{
    /// <summary>
    /// Certain games are a simple wait for a keyboard hit or a set time to elapse then call a new game.
    /// The aim of this class is to hide these two methods from the main game.
    /// </summary>
    internal class BaseStaticAct
    {
        #region Data
        /// <summary>
        /// Timer used to time the continue cycle if nothing pressed by user.
        /// </summary>
        private Timer timer;
        #endregion Data

        #region Construction
        /// <summary>
        /// Initialise a new instance of the BaseStaticAct class.
        /// </summary>
        /// <param name="nextMode">The next mode.</param>
        public BaseStaticAct(GameMode nextMode)
        {
            this.NextMode = nextMode;
            this.timer = new Timer();
            // The default wait is 10 s. Subclasses change it through Interval before calling
            // Start, as SplashAct does.
            this.timer.Interval = 10000;
            this.timer.Elapsed += new ElapsedEventHandler(this.Timer_Tick);
        }
        #endregion Construction

        #region Properties
        /// <summary>
        /// The next mode to switch to when this object finishes.
        /// </summary>
        protected GameMode ReturnMode { get; private set; }

        /// <summary>
        /// Property that gets or sets the next GameMode to switch to.
        /// </summary>
        protected GameMode NextMode { get; private set; }

        /// <summary>
        /// Property the gets or sets the interval for our timer.
        /// </summary>
        protected double Interval
        {
            get { return this.timer.Interval; }
            set { this.timer.Interval = value; }
        }
        #endregion Properties

        #region Methods
        // Start this object running.
        protected void Start()
        {
            // The result is cleared on every Start so the previous run's result does not end the
            // act at once.
            this.ReturnMode = GameMode.None;
            Application.Keyboard.KeyPressed += new System.EventHandler<KeyTypeEventArgs>(keyboard_KeyPressed);
            this.timer.Start();
        }

        // Stop this object running.
        protected void End()
        {
            // Removing a freshly created delegate works because delegates compare equal on target
            // and method. Start and End must stay paired, or the handler is added twice.
            Application.Keyboard.KeyPressed -= new System.EventHandler<KeyTypeEventArgs>(keyboard_KeyPressed);
            // System.Timers.Timer raises Elapsed on a thread-pool thread and repeats until
            // stopped.
            this.timer.Stop();
        }

        // Called by the class that handles us: Returns the next mode that is to be called.
        // Return None if we want to stay in this game.
        public virtual GameMode Update()
        {
            // None keeps the current act running.
            return this.ReturnMode;
        }
        #endregion Methods

        // Methods defining callbacks.
        private void keyboard_KeyPressed(object sender, KeyTypeEventArgs e)
        {
            if (!(sender is global::Platform.IKeyboard))
                throw new System.ArgumentException("sender is not type IKeyboard");

            // Only Enter skips ahead. Other keys are ignored.
            if (e.KeyPressed == KeyType.Enter)
                this.ReturnMode = this.NextMode;
        }

        // Method called when the timer set for the splash has elapsed and you
        // want to move onto the next phase of the game.
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            this.ReturnMode = this.NextMode;
        }
    }
}
