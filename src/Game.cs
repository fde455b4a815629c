/*
 * A Windows Forms game screen in which the device's gravity sensor steers a pointer onto bubbles.
 * Three timers drive it: a 40 ms timer repaints the form, a one-second timer counts down TTL and
 * madness mode, and a three-second timer flags that new bubbles may be added. Each OnPaint reads
 * the sensor, moves the pointer and draws into an off-screen back buffer. It also runs
 * processBubbles, which applies hit bubbles, drops expired ones and tops up the list, then copies
 * the buffer to the screen. Bubbles change the game through its public fields, ResetPointer and
 * MadPointer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Media;
using GSensorSDK;
using System.IO;

namespace Gapple
{
    public class Game : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Timer myTimer;
        private System.ComponentModel.IContainer components = null;

        private GSensorSDK.HTCGSensor mySensor = new GSensorSDK.HTCGSensor();
        private System.Random generator = new System.Random();
        public double myArbitraryFeelGoodConstant;

        // Time counter variables
        public int TTL = 60;
        /// <summary>
        /// Unlike TTL, which falls each second, TotalTime only changes when a bubble such as
        /// TimePlus adds to it. It feeds the final score and the game-over screen.
        /// </summary>
        public int TotalTime = 60;

        /// <summary>
        /// Public so that a bubble's Apply can change it.
        /// </summary>
        public int Score = 0;
        /// <summary>
        /// The game ends on the next one-second tick after this reaches zero or below.
        /// </summary>
        public int Live = 3;

        /// <summary>
        /// Tick count of the previous frame, used to give the physics the milliseconds elapsed
        /// between paints.
        /// </summary>
        private int myLastPaint = Environment.TickCount;

        private Pointer myBall;
        /// <summary>
        /// Pixels per metre of the screen; zero means it has not been measured yet.
        /// </summary>
        private double myDPM = 0;

        /// <summary>
        /// Holds Bubble objects. Entries are set to null while a frame is processed and removed at
        /// its end.
        /// </summary>
        private ArrayList bubbles;
        private Bitmap livesBallBkg;
        private Bitmap backgroundImage;
        private Bitmap pauseBackgroundImage;


        private System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Game));

        /// <summary>
        /// The lower bound for the first batch; Random.Next excludes its upper bound, so the first
        /// batch asks for 7 to 9 bubbles.
        /// </summary>
        private int bubblesMinCount = 7;
        /// <summary>
        /// Also caps the top-ups, which only happen while fewer than this many bubbles exist.
        /// </summary>
        private int bubblesMaxCount = 10;
        /// <summary>
        /// Seconds of madness left. Turning madness on does not reset it, and the tick that finds
        /// it at zero turns madness off and restores it to 6.
        /// </summary>
        private int MadModeTTL = 6;

        /// <summary>
        /// Set by addBubbleTimer and cleared by processBubbles when it adds a batch.
        /// </summary>
        private bool addNewBubbles = false;
        private System.Windows.Forms.Timer ttlTimer;
        private System.Windows.Forms.Timer addBubbleTimer;
        private bool paused = false;

        public SoundPlayer soundPlayer;
        public MemoryStream positiveBubbleSoundStream;
        public MemoryStream negativeBubbleSoundStream;

        private bool gameOver = false;
        public ArrayList ScoresList;
        public Settings Settings;


        // active extras
        ArrayList activeExtras = new ArrayList();
        /// <summary>
        /// Makes white pixels of the lives icon transparent.
        /// </summary>
        ImageAttributes transparentWhite = new ImageAttributes();
        ImageAttributes pauseImageAttr = new ImageAttributes();
        SolidBrush myCircleBrush = new SolidBrush(Color.Red);
        SolidBrush myTextBrush = new SolidBrush(Color.White);

        //Fonts
        Font generalFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10F, System.Drawing.FontStyle.Bold);
        Font bigFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20F, System.Drawing.FontStyle.Bold);

        /// <summary>
        /// Each frame is drawn here first and then copied to the screen in one step.
        /// </summary>
        private Bitmap myBackBuffer = null;

        private Graphics myBackBufferGraphics = null;

        // Horizontal pixels per inch index for GetDeviceCaps
        private const int LOGPIXELSX = 88;

        /// <summary>
        /// Reads device capabilities from the Windows CE core library; used here only for
        /// horizontal pixels per inch.
        /// </summary>
        [DllImport("CoreDll.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Resets the system idle timer so the device does not treat the running game as idle;
        /// called every three seconds.
        /// </summary>
        [DllImport("CoreDLL.dll", EntryPoint = "SystemIdleTimerReset")]
        private static extern void SystemIdleTimerReset();

		public Game(GameState gameState)
        {
			// Must run first: it sets ClientSize and creates the timers, which the pointer and
			// bubble setup below rely on.
			InitializeComponent();

            // Background Setup
            backgroundImage = (Bitmap) resources.GetObject(gameState.Settings.backgroundImage);
            pauseBackgroundImage = (Bitmap)resources.GetObject("pauseBkg");
            livesBallBkg = (Bitmap)resources.GetObject("pointerSmall");
            pauseImageAttr.SetColorKey(Color.White, Color.White);

            // Sound Setup
            soundPlayer = new SoundPlayer();

            // The Extra rendering control
            transparentWhite.SetColorKey(Color.White, Color.White);

            initSounds();

            // Create the pointer
            myBall = new Pointer(this.ClientSize.Width / 2, this.ClientSize.Height / 2, 0, 0, 24, (Bitmap) resources.GetObject("pointer"));
            // Create random number of bubbles
            int rand = generator.Next(this.bubblesMinCount, this.bubblesMaxCount);
            // Must exist before createBubbles, because it checks candidates against this.bubbles.
            bubbles = new ArrayList();
            // createBubbles may return fewer than rand bubbles if it finds no free spot for some
            // of them.
            this.bubbles.AddRange(createBubbles(rand));

            // Needed before the first paint, which reads Settings.myArbitraryFeelGoodConstant.
            this.Settings = gameState.Settings;

            this.ScoresList = gameState.ScoresList;
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // The back buffer is released here only on a disposing call while components is
                // set.
                DisposeBackBuffer();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only myTimer starts enabled; the countdown and bubble timers stay off until OnLoad and
        /// Game_Load switch them on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.myTimer = new System.Windows.Forms.Timer(this.components);
            this.ttlTimer = new System.Windows.Forms.Timer(this.components);
            this.addBubbleTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // myTimer
            // 
            this.myTimer.Enabled = true;
            this.myTimer.Interval = 40;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // ttlTimer
            // 
            this.ttlTimer.Interval = 1000;
            this.ttlTimer.Tick += new System.EventHandler(this.ttlTimer_Tick);
            // 
            // addBubbleTimer
            // 
            this.addBubbleTimer.Interval = 3000;
            this.addBubbleTimer.Tick += new System.EventHandler(this.addBubbleTimer_Tick);
            // 
            // Game
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Game";
            this.Text = "Gapple";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Game_Load);
            this.DoubleClick += new System.EventHandler(this.Game_DoubleClick);
            this.Click += new System.EventHandler(this.Game_Click);
            this.ResumeLayout(false);
        }

        private void initSounds() {
            positiveBubbleSoundStream = new MemoryStream();
            negativeBubbleSoundStream = new MemoryStream();
        }

        private ArrayList createBubbles(int range) {
            ArrayList bubbleList = new ArrayList(range);
            for (int i = 0; i < range; i++)
            {
                // Tries up to 20 candidates for each requested bubble, each checked against the
                // existing bubbles and against those accepted in this batch. If all 20 fail, that
                // slot is skipped, so the result can be shorter than range; a range of zero gives
                // an empty list.
                Bubble bubble = BubbleFactory.Create(this.ClientSize);
                for (int j = 0; j < 20; j++)
                {
                    if (validateBubble(bubble, bubbles) && validateBubble(bubble, bubbleList))
                    {

                        bubbleList.Add(bubble);
                        break;
                        // return once verifyed.
                    }
                    bubble = BubbleFactory.Create(this.ClientSize);
                }
            }
            return bubbleList;
        }

        private bool validateBubble(Bubble bubble, ArrayList others) {
            /* check that the position of the tested bubble is not too close to
             * any of the given bubbles
             */
            foreach (Bubble b in others) {
                // Box test: a candidate is rejected when it is within 40 px of a given bubble
                // on both axes, edges included.
                if (bubble.Position.X >= (b.Position.X - 40) && bubble.Position.X <= (b.Position.X + 40) &&
                    bubble.Position.Y >= (b.Position.Y - 40) && bubble.Position.Y <= (b.Position.Y + 40))
                {
                    // Example: next to a bubble at (100, 100), a candidate at (140, 60) is
                    // rejected, while one at (141, 100) passes because its X is out of range. An
                    // empty list accepts any candidate.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs once per frame inside OnPaint. A hit takes priority: the bubble is applied and
        /// removed without its timer advancing. Otherwise Time receives the fixed 40 ms interval
        /// rather than the measured frame time, and a false result removes the bubble. Surviving
        /// bubbles are drawn over the pointer.
        /// </summary>
        private void processBubbles()
        {
            string debug = "<Total count:" + bubbles.Count.ToString() + "> ";
            try
            {
                for (int i = 0; i < bubbles.Count; i++)
                {
                    debug = debug + " <it:" + i.ToString() + "> ";
                    debug = debug + " <bubbleCount:" + bubbles.Count.ToString() + "> ";
                    Bubble cBubble;
                    if (bubbles[i] != null)
                    {
                        debug = debug + "A ";
                        cBubble = bubbles[i] as Bubble;
                    }
                    else
                    {
                        debug = debug + "B ";
                        continue;
                    }
                    if (myBall.hit(cBubble))
                    {
                        debug = debug + "C ";
                        cBubble.Apply(this);
                        // Nulling rather than removing keeps later indices in place while the loop
                        // is still running.
                        bubbles[i] = null;
                    }
                    else if (!cBubble.Time(myTimer.Interval))
                    {
                        debug = debug + "D ";
                        bubbles[i] = null;
                    }
                    else
                    {
                        debug = debug + "E ";
                        cBubble.Draw(myBackBufferGraphics);
                    }
                }
                // remove nulls
                debug = debug + " <deleting bubblesCount:" + bubbles.Count.ToString() + "> ";
                // Runs backwards so that each RemoveAt shifts only entries that have already been
                // checked.
                for (int i = bubbles.Count - 1; i >= 0; i--)
                {
                    if (bubbles[i] == null)
                    {
                        bubbles.RemoveAt(i);
                    }
                }
                debug = debug + " <deleted bubblesCount:" + bubbles.Count.ToString() + "> ";
                // add new bubbles after predefined time
                // or if no bubbles exists
                if ((this.addNewBubbles || bubbles.Count == 0) && bubbles.Count < bubblesMaxCount)
                {
                    debug = debug + " <new> ";
                    this.addNewBubbles = false;
                    // Example: with 4 bubbles, Next(1, 6) asks for 1 to 5 more. With 9 bubbles,
                    // Next(1, 1) returns 1.
                    int range = generator.Next(1, bubblesMaxCount - bubbles.Count);
                    this.bubbles.AddRange(createBubbles(range));
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the trace of branches taken this frame appended, keeping the
                // original exception as the inner one.
                throw new Exception(ex.Message + "_______" + debug, ex);
            }
        }

        private void myTimer_Tick(object sender, EventArgs e)
        {
            // Repaints about every 40 ms, so the whole game loop runs inside OnPaint.
            this.Invalidate();
        }

        #region Form overrides

        protected override void OnLoad(System.EventArgs e)
        {
            // Raising Load here runs Game_Load first, so the two lines after it re-enable timers
            // that are already on.
            base.OnLoad(e);
            ttlTimer.Enabled = true;
            addBubbleTimer.Enabled = true;
        }

        #region Double buffering

        private void DisposeBackBuffer()
        {
            // Dispose the backbuffer if it exists
            if (null != myBackBuffer)
            {
                myBackBuffer.Dispose();
                myBackBuffer = null;
            }

            // Dispose and delete my backbuffer graphics
            // object
            if (null != myBackBufferGraphics)
            {
                myBackBufferGraphics.Dispose();
                myBackBufferGraphics = null;
            }
        }

        private void PrepareBackBuffer()
        {
            // Create the backbuffer if it doesn't already exist
            if ((null == myBackBuffer) || (myBackBuffer.Width != this.ClientSize.Width) || (myBackBuffer.Height != this.ClientSize.Height))
            {
                DisposeBackBuffer();

                myBackBuffer = new Bitmap(this.ClientSize.Width, this.ClientSize.Height, PixelFormat.Format32bppRgb);
                myBackBufferGraphics = Graphics.FromImage(myBackBuffer);
            }
        }

        /// <summary>
        /// Left empty so the form is not erased before each paint; the copied back buffer replaces
        /// everything drawn before.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // This is where the magic happens in double buffering.
            // Drawing in OnPaintBackground is not a good idea, as
            // this function may be called by the framework if the
            // window is moved, resized, or resolution changes
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            #region Compute DPM
            if (myDPM == 0) // Compute only before first frame
            {
                IntPtr myGraphicsHandle = e.Graphics.GetHdc();

                // Screen refresh resolution (x dimension pixels per inch)
                myDPM = GetDeviceCaps(myGraphicsHandle, LOGPIXELSX);
                // Converts pixels per inch to pixels per metre, since one metre is about 39.37
                // inches. Example: 96 pixels per inch gives about 3779.5 pixels per metre.
                myDPM = myDPM * 39.3700787;
                e.Graphics.ReleaseHdc(myGraphicsHandle);
            }
            #endregion
            PrepareBackBuffer();

            // Read once so that this frame's physics step and the stored myLastPaint agree.
            int now = Environment.TickCount;
            if (gameOver)
            {
                // Drawn over whatever the buffer last held, since no game background is drawn in
                // this branch.
                DisplayInfo(
                    "Game over",
                    new string[] {
                        "",
                        "Points: " + Score,
                        "Total time: " + TotalTime,
                        "Score: " + ScoreListElem.Count(Score, TotalTime).ToString(),
                        "Mode: time game"
                    }
                );
            }
            else if (!paused)
            {
                GVector sensorData = mySensor.GetGVector();
                // Scales the sensor reading into screen pixels, so tilt moves the pointer by a
                // similar physical distance on any screen density.
                sensorData = sensorData.Scale(myDPM);
                myBall.ApplyDevicePhysics(sensorData, now - myLastPaint, this.Settings.myArbitraryFeelGoodConstant);
                myBall.ApplyScreenBounds(this.ClientSize);
                // draw background
                myBackBufferGraphics.DrawImage(backgroundImage, 0, 0);
                // Draw myBall into the backbuffer
                myBall.Draw(myBackBufferGraphics);
                /* 
                 * Process the balls - check for user's ball,
                 * bubbles should disapear by TTL and new bubbles
                 * should appear by time
                 */
                processBubbles();

                // display
                myBackBufferGraphics.DrawString("Time: " + TTL.ToString(), generalFont, myTextBrush, 5, 0);
                myBackBufferGraphics.DrawString("Score: " + this.Score, generalFont, myTextBrush, 5, 24);

                // The overload without an argument only reports whether madness mode is on.
                if (myBall.MadnessMode()) {
                    myBackBufferGraphics.DrawString("Madness!", bigFont, myTextBrush, (this.Size.Width / 2) - 100, 24);
                }

                myBackBufferGraphics.DrawImage(livesBallBkg, new System.Drawing.Rectangle(5, 58, livesBallBkg.Width, livesBallBkg.Height),
                0, 0, livesBallBkg.Width, livesBallBkg.Height, GraphicsUnit.Pixel, transparentWhite);
                // The lives count is drawn over the small pointer icon.
                myBackBufferGraphics.DrawString(Live.ToString(), generalFont, myTextBrush, 12, 55);
            }
            else
            {
                DisplayInfo(
                    "P a u s e d",
                    new string[] {
                        "",
                        "Tap the screen",
                        "to continue..."
                    }
                );
            }
            // blit the backbuffer
            e.Graphics.DrawImage(myBackBuffer, 0, 0);

            // update last paint now. to make sure motion is accurate
            myLastPaint = now;
        }
        #endregion

        private void myExitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }


        // Displays a short text in the center of the screen.
        private void DisplayInfo(String title, String[] content) {
            DisplayInfo(title);
            int height = ClientSize.Height / 2 + 50;
            foreach (string str in content) {
                myBackBufferGraphics.DrawString(str, generalFont, myTextBrush, ClientSize.Width / 2 - 100, height);
                height += 30;
            }
        }

        private void DisplayInfo(String title) {
            // Draws the pause background with white keyed out, then the title in the large font
            // near the centre.
            this.myBackBufferGraphics.DrawImage(
                this.pauseBackgroundImage, new System.Drawing.Rectangle(0, 0, this.pauseBackgroundImage.Width, this.pauseBackgroundImage.Height),
                0, 0, this.pauseBackgroundImage.Width, this.pauseBackgroundImage.Height, GraphicsUnit.Pixel, pauseImageAttr);
            myBackBufferGraphics.DrawString(title, bigFont, myTextBrush, ClientSize.Width / 2 - 140, ClientSize.Height/2);
        }

        /*
         * idea:
         * 1 minute game, get points as much as you can, avoid
         * getting minuses.
         */
        private void SetTTL() {
            // The end check runs before the decrement. A TTL of 1 becomes 0 on one tick, and the
            // game is declared over on the following tick.
            if (this.TTL <= 0 || this.Live <= 0)
            {
                gameOver = true;
                ttlTimer.Enabled = false;
                addBubbleTimer.Enabled = false;
                // Draws into the back buffer only; the next paint shows the full game-over screen.
                DisplayInfo("Game over");
            }
            else
            {
                this.TTL--;
            }
        }

        private void addScore()
        {
            // Every earlier entry loses its lastScore mark before the new entry is added.
            foreach (ScoreListElem el in ScoresList) {
                el.lastScore = false;
            }
            this.ScoresList.Add(new ScoreListElem(Score, TotalTime));
            this.ScoresList.Sort(new ScoreListComparer());
            // Keeps only the ten entries that sort first under ScoreListComparer.
            if (ScoresList.Count > 10)
            {
                this.ScoresList.RemoveRange(10, this.ScoresList.Count - 10);
            }
        }

        private void ttlTimer_Tick(object sender, EventArgs e)
        {
            // Counts madness down once per second before the main countdown in SetTTL runs.
            if (myBall.MadnessMode() && MadModeTTL > 0)
            {
                MadModeTTL--;
            }
            else if (myBall.MadnessMode()) {
                MadPointer(false);
                MadModeTTL = 6;
            }
            SetTTL();
        }

        private void Game_Click(object sender, EventArgs e)
        {
            if (this.gameOver) {
                EndGame();
            }
            // A tap toggles pause. Only the countdown and bubble timers stop, so repaints continue
            // and show the pause screen.
            if (!this.paused)
            {
                this.paused = true;
                ttlTimer.Enabled = false;
                addBubbleTimer.Enabled = false;
            }
            else
            {
                this.paused = false;
                ttlTimer.Enabled = true;
                addBubbleTimer.Enabled = true;
            }
        }

        private void addBubbleTimer_Tick(object sender, EventArgs e)
        {
            // processBubbles adds the batch on the next frame.
            this.addNewBubbles = true;
            SystemIdleTimerReset();
        }


        private void Game_DoubleClick(object sender, EventArgs e)
        {
            // A double tap ends the game at once. The score is saved only if time or lives had
            // already run out.
            EndGame();
        }


        private enum difficultyLevel { EASY, NORMAL, HARD};

        private void Game_Load(object sender, EventArgs e)
        {
            // Resets the timers and all per-game counters to their starting values whenever the
            // form loads.
            this.myTimer.Enabled = true;
            ttlTimer.Enabled = true;
            addBubbleTimer.Enabled = true;
            this.addNewBubbles = false;
            this.paused = false;
            this.gameOver = false;
            this.TTL = 60;
            this.TotalTime = 60;
            this.Score = 0;
            this.Live = 3;
        }

        private void EndGame() {
            ttlTimer.Enabled = false;
            addBubbleTimer.Enabled = false;
            this.myTimer.Enabled = false;
            // The score is saved and the score list shown only when time or lives ran out.
            if (TTL <= 0 || Live <= 0) // if didn't press double click
            {
                this.addScore();
                ScoresListForm sl = new ScoresListForm(this.ScoresList);
                sl.Show();
            }
            this.Dispose();
            this.Close();
        }

        // reset and create pointer
        public void ResetPointer()
        {
            // The new pointer starts at the centre of the client area, and whatever state the old
            // one held is discarded.
            this.myBall = new Pointer(ClientSize.Width / 2, ClientSize.Height / 2, 0, 0, 24, (Bitmap)resources.GetObject("pointer"));
        }

        public void MadPointer(bool OnOff) {
            // The overload with an argument switches madness mode on or off for the current
            // pointer.
            this.myBall.MadnessMode(OnOff);
        }
    }
}
