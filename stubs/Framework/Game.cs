// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): the game loop, its components and the
// graphics device manager. Run() plays the Host's script at fixed steps of 1/60 s.
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Run resets the Host, creates the device through the registered manager, initializes the
    /// components and then the game's content, and loops Update then Draw until Exit or the script
    /// ends, then unloads content.
    /// </summary>
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    public class GameTime
    {
        public TimeSpan ElapsedGameTime { get; internal set; }
        public TimeSpan TotalGameTime { get; internal set; }
        public TimeSpan ElapsedRealTime { get; internal set; }
    }

    public interface IGameComponent
    {
        void Initialize();
    }

    public interface IUpdateable
    {
        bool Enabled { get; }
        void Update(GameTime gameTime);
    }

    public interface IDrawable
    {
        bool Visible { get; }
        void Draw(GameTime gameTime);
    }

    public class GameComponent : IGameComponent, IUpdateable
    {
        public GameComponent(Game game)
        {
            Game = game;
            Enabled = true;
        }

        public Game Game { get; private set; }
        public bool Enabled { get; set; }

        public virtual void Initialize() { }
        public virtual void Update(GameTime gameTime) { }
    }

    public class DrawableGameComponent : GameComponent, IDrawable
    {
        public DrawableGameComponent(Game game) : base(game)
        {
            Visible = true;
        }

        public bool Visible { get; set; }
        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }

        /// <summary>Loads the component's content, as XNA does once the device exists.</summary>
        public override void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent() { }
        public virtual void Draw(GameTime gameTime) { }
    }

    public class GameComponentCollection : Collection<IGameComponent>
    {
    }

    public class GraphicsDeviceManager
    {
        readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.graphicsDeviceManager = this;
            // XNA's own default back buffer is 800 by 600; this stub starts at 1280 by 720.
            PreferredBackBufferWidth = 1280;
            PreferredBackBufferHeight = 720;
        }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool PreferMultiSampling { get; set; }

        internal void CreateDevice()
        {
            GraphicsDevice = new GraphicsDevice(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }

        /// <summary>Resets the device to the preferred back buffer size.</summary>
        public void ApplyChanges()
        {
            Viewport viewport = GraphicsDevice.Viewport;
            viewport.Width = PreferredBackBufferWidth;
            viewport.Height = PreferredBackBufferHeight;
            GraphicsDevice.Viewport = viewport;
            GraphicsDevice.PresentationParameters.BackBufferWidth = PreferredBackBufferWidth;
            GraphicsDevice.PresentationParameters.BackBufferHeight = PreferredBackBufferHeight;
        }
    }

    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphicsDeviceManager;
        bool exitRequested;

        public Game()
        {
            Net.NetworkSession.ForgetInviteHandlers();
            Components = new GameComponentCollection();
            Content = new ContentManager(null);
        }

        public GameComponentCollection Components { get; private set; }
        public ContentManager Content { get; private set; }
        public GraphicsDevice GraphicsDevice { get { return graphicsDeviceManager.GraphicsDevice; } }

        /// <summary>
        /// Creates the device, initializes, then runs Update and Draw once a frame until Exit or
        /// the end of the script; in real time when a person types the commands.
        /// </summary>
        public void Run()
        {
            Host.Start();
            graphicsDeviceManager.CreateDevice();
            Initialize();

            TimeSpan step = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
            GameTime gameTime = new GameTime();
            gameTime.ElapsedGameTime = step;
            // XNA measures the real time elapsed; here it is always the fixed step.
            gameTime.ElapsedRealTime = step;
            Stopwatch clock = Stopwatch.StartNew();
            while (!exitRequested && Host.NextFrame())
            {
                gameTime.TotalGameTime += step;
                Update(gameTime);
                Draw(gameTime);
                Host.EndFrame();
                if (Host.RealTime)
                {
                    TimeSpan ahead = gameTime.TotalGameTime - clock.Elapsed;
                    if (ahead > TimeSpan.Zero) Thread.Sleep(ahead);
                }
            }
            UnloadContent();
        }

        public void Exit()
        {
            exitRequested = true;
        }

        protected virtual void Initialize()
        {
            foreach (IGameComponent component in Components)
            {
                component.Initialize();
            }
            LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }

        /// <summary>
        /// Components are visited in collection order; XNA orders updates by UpdateOrder and draws
        /// by DrawOrder.
        /// </summary>
        protected virtual void Update(GameTime gameTime)
        {
            foreach (IGameComponent component in Components)
            {
                IUpdateable updateable = component as IUpdateable;
                if (updateable != null && updateable.Enabled) updateable.Update(gameTime);
            }
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (IGameComponent component in Components)
            {
                IDrawable drawable = component as IDrawable;
                if (drawable != null && drawable.Visible) drawable.Draw(gameTime);
            }
        }

        public void Dispose()
        {
        }
    }
}
