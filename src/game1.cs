/*
 * Game1 is the XNA game object that owns every resource and piece of state and steps a
 * screen-by-screen state machine. The constructor registers gamer services, a shared save device
 * with its event handlers, an invite handler and the lens flare component. Initialize fixes the
 * back buffer, projection and XACT audio, and LoadContent loads models, textures and fonts into
 * helper objects and sets the starting state. Each Update refreshes trial status, handles a
 * pending purchase request, reads input, decides whether to pause, runs exactly one handler chosen
 * by gameState, loads save data and drives two music cues. The fields below are shared by every
 * method of the partial class, so a handler changes behaviour for the whole frame.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

using MessageBoxLib;

namespace Dodge
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // Globals
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent because a SpriteBatch needs the graphics device, which does not
        /// exist yet when the constructor runs.
        /// </summary>
        SpriteBatch spriteBatch;
        /// <summary>
        /// Set to the shared save device right after the selector is requested. The cancel,
        /// disconnect and reselect-prompt handlers in the constructor clear it again, so code using
        /// it must allow for null.
        /// </summary>
        EasyStorage.ISaveDevice saveDevice;
        /// <summary>
        /// Update calls LoadGame only while this is true, and initialLoad decides whether that is
        /// the first load or a reload.
        /// </summary>
        bool saveDeviceInitialize = false;
        /// <summary>
        /// Both containers are built with the field initializers, so they are never null even
        /// before any save has been read.
        /// </summary>
        SaveData loadedData = new SaveData();
        SaveData savedData = new SaveData();

        // Sound
        AudioEngine audioEngine;
        /// <summary>
        /// The wave bank must stay referenced for as long as its sounds play, although no method
        /// shown here reads this field after Initialize.
        /// </summary>
        WaveBank waveBank;
        SoundBank soundBank;
        /// <summary>
        /// Fetched once in Initialize and swapped for fresh cues of the same name in Update
        /// whenever they stop playing, because an XACT cue cannot be played again once it has
        /// stopped.
        /// </summary>
        Cue soundCueMusicA, soundCueMusicB;

        // Networking
        Networking networking;
        bool networkPlayer2Assigned = false;
        bool networkPlayer3Assigned = false;
        bool networkPlayer4Assigned = false;
        string networkPlayer2Name;
        string networkPlayer3Name;
        string networkPlayer4Name;
        string networkPlayer2Region;
        string networkPlayer3Region;
        string networkPlayer4Region;
        Texture2D networkPlayer2Picture;
        Texture2D networkPlayer3Picture;
        Texture2D networkPlayer4Picture;
        bool networkPlayer1Talking = false;
        bool networkPlayer2Talking = false;
        bool networkPlayer3Talking = false;
        bool networkPlayer4Talking = false;
        int networkPlayer2Lives;
        int networkPlayer3Lives;
        int networkPlayer4Lives;
        int networkPlayer2LastLives;
        int networkPlayer3LastLives;
        int networkPlayer4LastLives;
        int networkPlayer2Score = 0;
        int networkPlayer3Score = 0;
        int networkPlayer4Score = 0;

        /// <summary>
        /// While this is true during GameActive or PlayersScreen, Update runs
        /// UpdateLeaveNetworkGame after that state's own handler in the same frame.
        /// </summary>
        bool networkGameLeaveScreen;

        // Game State
        GameState gameState;

        // Game Mode
        GameMode gameMode;

        bool practiceMode = false;
        /// <summary>
        /// Recomputed at the start of every Update from the controller and Guide, so any value
        /// written elsewhere lasts at most until the next frame.
        /// </summary>
        bool gamePaused;
        /// <summary>
        /// Acts as a one-shot request: the next Update with the Guide hidden either opens the
        /// marketplace or queues a message, then clears it. An exception from the Guide also clears
        /// it, so a failed request is not retried every frame.
        /// </summary>
        bool showBuyGame;

        // Map Info
        enum FileStatus
        { 
            New,
            Updated,
            SameVersion,
            Older,
            NotFound
        }

        // Level and Landscape
        Model terrain, terrain1, terrain2, terrain3, terrain4;
        /// <summary>
        /// Each height map comes from its terrain model's Tag through an as-cast, so it is null if
        /// the content pipeline attached something other than a HeightMapInfo.
        /// </summary>
        HeightMapInfo heightMapInfo, heightMapInfo1, heightMapInfo2, heightMapInfo3, heightMapInfo4;
        Sky sky, sky1, sky2, sky3, sky4;
        Water water;
        Fence fence;
        /// <summary>
        /// Registered as a game component, so base.Update and base.Draw drive it. Update only feeds
        /// it the view and projection matrices.
        /// </summary>
        LensFlareComponent lensFlare;

        // Projection
        Matrix projectionMatrix;
        /// <summary>
        /// Rebuilt from the camera on every unpaused frame. The lens flare is handed this value
        /// before the rebuild, so it always uses the previous frame's view.
        /// </summary>
        Matrix viewMatrix;

        // Characters
        Avatar avatar1, avatar2, avatar3, avatar4;
        /// <summary>
        /// Passed to all four avatars' PreLoad calls while the game is paused.
        /// </summary>
        AvatarDescription blankAvatarDescription;
        bool lastAvatar1Jumping, lastAvatar2Jumping, lastAvatar3Jumping, lastAvatar4Jumping;
      
        // Animations
        CustomAvatarAnimation.CustomAvatarAnimationData animationDataRun;
        CustomAvatarAnimation.CustomAvatarAnimationData animationDataJump;
        CustomAvatarAnimation.CustomAvatarAnimationData animationDataFaint;

        // User Input
        Input input1, input2, input3, input4;
        /// <summary>
        /// lastKeyboardState is not copied from keyboardState until after the state handler has
        /// run. Throughout a handler the two fields therefore hold this frame's and the previous
        /// frame's keys, which lets a press be told apart from a held key.
        /// </summary>
        KeyboardState keyboardState, lastKeyboardState;

        // Enemy, Player and Vibration
        EnemyStatic enemyStatic;
        EnemyMoving enemyMoving;
        Player player;
        Vibration vibration;

        // Buy Game
        bool trialMode = true;
        /// <summary>
        /// True until the first LoadGame after the save device is ready. After that, a reload
        /// happens only when the player's name changes.
        /// </summary>
        bool initialLoad = true;

        // Game Specific
        Camera camera;
        Vector3 cameraAvatarPosition;
        Matrix cameraAvatarFacingMatrix;
        StatusBox statusBox;
        /// <summary>
        /// MsgBox drawing textures are loaded into this in LoadContent. Queued system messages
        /// instead go through MessageBoxLib's static MessageBox.
        /// </summary>
        MsgBox messageBox;

        // High Scores
        HighScores soloHighScores, multiHighScores, liveHighScores, linkHighScores;

        // Level
        Level level;

        // Moving Background
        float levelPosition;
        float movementSpeed;

        // Status Box
        SpriteFont fontSmall;
        SpriteFont fontRegular;
        SpriteFont fontVeryLarge;

        // Camera in Action Screen
        bool controlAvatar;
        //Timing
        float totalTime;
        /// <summary>
        /// The reciprocal of real elapsed seconds for the frame, for example 1 / 0.0167 gives about
        /// 60. A zero interval yields float infinity rather than an exception.
        /// </summary>
        float fps;
        //Menu
        float menuSelection;
        // Menu
        Texture2D cursorLeft, cursorRight;
        Texture2D sideButtonLeft, sideButtonRight;
        Texture2D menuBG, highScoreBox;
        //Background
        MultiBackground menuBackgroundCtrl;
        // Picture
        Texture2D titlePicture;
        bool titleFlash = false;
        /// <summary>
        /// The totalTime at the last title toggle. UpdateStartScreen flips titleFlash once more
        /// than 0.42 seconds have passed since then.
        /// </summary>
        float titleFlashTime;
        Texture2D padlockPicture;
        Texture2D demoPicture1, demoPicture2;
        Texture2D black;
        /// <summary>
        /// Reset to 250 at start-up and again when the start screen hands over to the main menu. At
        /// that second reset fadeInDelay is also set to 0.5 seconds.
        /// </summary>
        byte fadeIn;
        float fadeInDelay = 0;

        /// <summary>
        /// Registers components and events only, with no content or device work. The save device
        /// selector is requested here, so its events can fire during later component updates.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Support more languages
            EasyStorage.EasyStorageSettings.SetSupportedLanguages(EasyStorage.Language.French);

            // GamerServices
            Components.Add(new GamerServicesComponent(this));

            // Code to Handle the sign in or select drive, disconnected or canceled
            EasyStorage.SharedSaveDevice device = new EasyStorage.SharedSaveDevice();
            // Added as a component so that base.Update drives the device selector and raises the
            // events subscribed below.
            Components.Add(device);
            device.DeviceSelected += new EventHandler(delegate(object s, EventArgs e)
            {
                // Once a storage device is chosen, SaveTest runs straight away from inside the
                // component's update.
                SaveTest();
            });
            device.DeviceSelectorCanceled += new EventHandler<EasyStorage.SaveDeviceEventArgs>(delegate(object s, EasyStorage.SaveDeviceEventArgs e)
            {
                // Clearing the field means no later code writes through a device the player backed
                // out of. Force is the response handed back to EasyStorage for what to do next.
                saveDevice = null;
                e.Response = EasyStorage.SaveDeviceEventResponse.Force;
            });
            device.DeviceDisconnected += new EventHandler<EasyStorage.SaveDeviceEventArgs>(delegate(object s, EasyStorage.SaveDeviceEventArgs e)
            {
                // A device pulled out mid-session is handled the same way as a cancelled
                // selection: the reference is dropped and Force is returned.
                saveDevice = null;
                e.Response = EasyStorage.SaveDeviceEventResponse.Force;
            });
            device.DeviceReselectPromptClosed += new EventHandler<EasyStorage.SaveDevicePromptEventArgs>(delegate(object s, EasyStorage.SaveDevicePromptEventArgs e)
            {
                // Only the field is cleared here, and the prompt's response is left unchanged.
                saveDevice = null;
            });

            device.PromptForDevice();
            // Assigned after the prompt is requested, but any of the three handlers above can
            // later set it back to null.
            saveDevice = device;

            // Networking
            NetworkSession.InviteAccepted += new EventHandler<InviteAcceptedEventArgs>(InviteAcceptedEventHandler); 

            // The lens flare has to be created before Initialize, because base.Initialize
            // initializes only the components already in the collection.
            lensFlare = new LensFlareComponent(this);
            Components.Add(lensFlare);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // base.Initialize runs first so the graphics device exists before the viewport is read
            // for the aspect ratio. The preferred back buffer size set after it takes effect when
            // ApplyChanges resets the device.
            base.Initialize();

            // Use Multisampling
            graphics.PreferredBackBufferWidth = 1280;
            // With the fixed 1280 by 720 size, the aspect ratio computed below comes out at 1280 /
            // 720, about 1.778, if the device accepts the mode.
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferMultiSampling = true;
            // ApplyChanges resets the device, so the viewport read next reflects the new back
            // buffer size.
            graphics.ApplyChanges();

            // ViewPort
            float aspectRatio = (float)graphics.GraphicsDevice.Viewport.Width / (float)graphics.GraphicsDevice.Viewport.Height;

            // This is a 45 degree vertical field of view. Geometry nearer than 1 unit or farther
            // than 10000 units from the camera is clipped.
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1.0f, 10000.0f);

            // Setup the AudioEngine and WaveBank
            audioEngine = new AudioEngine(@"Content/xact.xgs");
            // Both banks take the AudioEngine in their constructors, so the engine has to be
            // created first from the global settings file.
            waveBank = new WaveBank(audioEngine, @"Content/myWaveBank.xwb");

            // Setup SoundBank and Cue
            soundBank = new SoundBank(audioEngine, @"Content/mySoundBank.xsb");
            // The cues are only fetched here. Update starts them after totalTime passes 1.5
            // seconds, and only in the matching game states.
            soundCueMusicA = soundBank.GetCue("bgMusicA");
            soundCueMusicB = soundBank.GetCue("bgMusicB");
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Networking
            networking = new Networking();

            // Game State
            gameState = GameState.StartScreen;

            // Game Mode
            gameMode = GameMode.Solo;

            // Pause
            gamePaused = false;

            // Purchase
            trialMode = true;

            // Setup HeightMap
            terrain1 = Content.Load<Model>("terrain1");
            terrain2 = Content.Load<Model>("terrain2");
            terrain3 = Content.Load<Model>("terrain3");
            terrain4 = Content.Load<Model>("terrain4");
            heightMapInfo1 = terrain1.Tag as HeightMapInfo;
            heightMapInfo2 = terrain2.Tag as HeightMapInfo;
            heightMapInfo3 = terrain3.Tag as HeightMapInfo;
            heightMapInfo4 = terrain4.Tag as HeightMapInfo;

            // Setup Sky
            sky1 = Content.Load<Sky>("skyBG1");
            // Each sky is loaded through the content pipeline as its own Sky type, one per terrain
            // slot.
            sky2 = Content.Load<Sky>("skyBG2");
            sky3 = Content.Load<Sky>("skyBG3");
            sky4 = Content.Load<Sky>("skyBG4");

            // Load Water
            water = new Water();
            water.effect = Content.Load<Effect>("Series4Effects");
            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            // Both water render targets take the back buffer size and the display format as they
            // stand when this method runs, so refraction and reflection are captured at screen
            // resolution.
            water.refractionRenderTarget = new RenderTarget2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, GraphicsDevice.DisplayMode.Format);
            water.reflectionRenderTarget = new RenderTarget2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, GraphicsDevice.DisplayMode.Format);
            water.waterBumpMap = Content.Load<Texture2D>("waterbump");

            // Load Fence
            fence = new Fence();
            // Every InstancedModel stored on the fence, level and enemy objects here is followed
            // by an Initialize call with the graphics device before it is used.
            fence.instancedModel = Content.Load<InstancedModel>(@"Models\Fence");
            fence.instancedModel.Initialize(GraphicsDevice);

            // Load Level
            level = new Level();
            // The eight level layouts are loaded as textures, and the Level object reads them.
            level.level1Map = Content.Load<Texture2D>(@"Levels\level1");
            level.level2Map = Content.Load<Texture2D>(@"Levels\level2");
            level.level3Map = Content.Load<Texture2D>(@"Levels\level3");
            level.level4Map = Content.Load<Texture2D>(@"Levels\level4");
            level.level5Map = Content.Load<Texture2D>(@"Levels\level5");
            level.level6Map = Content.Load<Texture2D>(@"Levels\level6");
            level.level7Map = Content.Load<Texture2D>(@"Levels\level7");
            level.level8Map = Content.Load<Texture2D>(@"Levels\level8");
            level.invicibleUpModel = Content.Load<InstancedModel>(@"Models\PowerUpInv");
            level.invicibleUpModel.Initialize(GraphicsDevice);
            level.lifeUpModel = Content.Load<InstancedModel>(@"Models\PowerUpLife");
            level.lifeUpModel.Initialize(GraphicsDevice);
            level.scoreUpModel = Content.Load<InstancedModel>(@"Models\PowerUpScr");
            level.scoreUpModel.Initialize(GraphicsDevice);
            level.speedUpModel = Content.Load<InstancedModel>(@"Models\PowerUpSpd");
            level.speedUpModel.Initialize(GraphicsDevice);
            level.startLineModel = Content.Load<InstancedModel>(@"Models\StartLine");
            level.startLineModel.Initialize(GraphicsDevice);
            level.finishLineModel = Content.Load<InstancedModel>(@"Models\FinishLine");
            level.finishLineModel.Initialize(GraphicsDevice);

            // Load Static Enemies
            enemyStatic = new EnemyStatic();
            // The static obstacles are six shared instanced models, one per obstacle kind.
            enemyStatic.ModelHedge = Content.Load<InstancedModel>(@"Models\Hedge");
            enemyStatic.ModelHedge.Initialize(GraphicsDevice);
            enemyStatic.ModelBalloon = Content.Load<InstancedModel>(@"Models\Ballon");
            enemyStatic.ModelBalloon.Initialize(GraphicsDevice);
            enemyStatic.ModelBench = Content.Load<InstancedModel>(@"Models\Bench");
            enemyStatic.ModelBench.Initialize(GraphicsDevice);
            enemyStatic.ModelTree = Content.Load<InstancedModel>(@"Models\Treea");
            enemyStatic.ModelTree.Initialize(GraphicsDevice);
            enemyStatic.ModelCrate = Content.Load<InstancedModel>(@"Models\Crate");
            enemyStatic.ModelCrate.Initialize(GraphicsDevice);
            enemyStatic.ModelSpikes = Content.Load<InstancedModel>(@"Models\Spikes");
            enemyStatic.ModelSpikes.Initialize(GraphicsDevice);

            // Load Moving Enemies
            enemyMoving = new EnemyMoving();
            enemyMoving.bovineModel = Content.Load<InstancedModel>(@"Models\BovineBody");
            enemyMoving.bovineModel.Initialize(GraphicsDevice);
            enemyMoving.bovineLegModel = Content.Load<InstancedModel>(@"Models\BovineLeg");
            enemyMoving.bovineLegModel.Initialize(GraphicsDevice);
            enemyMoving.missileModel = Content.Load<InstancedModel>(@"Models\Missile");
            enemyMoving.missileModel.Initialize(GraphicsDevice);
            // Body1a is also loaded for each avatar's dummyModel further down. ContentManager
            // caches by asset name, so all of these refer to the same model instance.
            enemyMoving.chopperBodyModel = Content.Load<InstancedModel>(@"Models\Body1a");
            enemyMoving.chopperBodyModel.Initialize(GraphicsDevice);
            enemyMoving.chopperMainRotorModel = Content.Load<InstancedModel>(@"Models\MainRotor1a");
            enemyMoving.chopperMainRotorModel.Initialize(GraphicsDevice);
            enemyMoving.chopperLegModel = Content.Load<InstancedModel>(@"Models\Leg1a");
            enemyMoving.chopperLegModel.Initialize(GraphicsDevice);
            enemyMoving.trunkModel = Content.Load<InstancedModel>(@"Models\Trunk");
            enemyMoving.trunkModel.Initialize(GraphicsDevice);
            enemyMoving.barrelModel = Content.Load<InstancedModel>(@"Models\Barrel");
            enemyMoving.barrelModel.Initialize(GraphicsDevice);
            enemyMoving.colaModel = Content.Load<InstancedModel>(@"Models\Cola");
            enemyMoving.colaModel.Initialize(GraphicsDevice);
            enemyMoving.tonneModel = Content.Load<InstancedModel>(@"Models\Tonne");
            enemyMoving.tonneModel.Initialize(GraphicsDevice);
            enemyMoving.rockModel = Content.Load<InstancedModel>(@"Models\Rock");
            enemyMoving.rockModel.Initialize(GraphicsDevice);

            // Load Animations
            animationDataRun = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>(@"Animations\Run");
            animationDataJump = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>(@"Animations\Jump");
            animationDataFaint = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>(@"Animations\Faint");

            // Load Avatars
            avatar1 = new Avatar(animationDataRun, animationDataJump, animationDataFaint);
            // All four avatars share the same three animation data objects and the same cached
            // Body1a model, so changing one of those objects affects every avatar.
            avatar1.dummyModel = Content.Load<InstancedModel>(@"Models\Body1a");
            avatar2 = new Avatar(animationDataRun, animationDataJump, animationDataFaint);
            avatar2.dummyModel = Content.Load<InstancedModel>(@"Models\Body1a");
            avatar3 = new Avatar(animationDataRun, animationDataJump, animationDataFaint);
            avatar3.dummyModel = Content.Load<InstancedModel>(@"Models\Body1a");
            avatar4 = new Avatar(animationDataRun, animationDataJump, animationDataFaint);
            avatar4.dummyModel = Content.Load<InstancedModel>(@"Models\Body1a");

            // Load Input, Player and Vibration
            input1 = new Input();
            // There is one Input per controller slot but a single Player object, and that Player
            // carries per-slot data such as gamer1 to gamer4 and name1 to name4.
            input2 = new Input();
            input3 = new Input();
            input4 = new Input();
            player = new Player();
            vibration = new Vibration();

            // Load Camera
            camera = new Camera();

            // Load StatusBox
            statusBox = new StatusBox();
            // The status box textures are loaded here and drawn by StatusBox itself.
            statusBox.box = Content.Load<Texture2D>("topLeftbox");

            statusBox.padInUse = Content.Load<Texture2D>("pad");
            statusBox.noPad = Content.Load<Texture2D>("noPad");
            statusBox.heart = Content.Load<Texture2D>("heart");
            statusBox.buttonX = Content.Load<Texture2D>("ButtonX");
            statusBox.buttonShadow = Content.Load<Texture2D>("buttonShadow");

            // Load Messagebox
            messageBox = new MsgBox();
            messageBox.box = Content.Load<Texture2D>("box");
            messageBox.buttonA = Content.Load<Texture2D>("buttonA");
            messageBox.buttonB = Content.Load<Texture2D>("buttonB");
            messageBox.buttonX = Content.Load<Texture2D>("buttonX");
            messageBox.buttonY = Content.Load<Texture2D>("buttonY");
            messageBox.buttonStart = Content.Load<Texture2D>("buttonStart");
            messageBox.buttonShadow = Content.Load<Texture2D>("buttonShadow");

            // Load HighScores
            soloHighScores = new HighScores();
            // The four tables start empty. One is kept for each mode: solo, local multiplayer,
            // Live and system link.
            multiHighScores = new HighScores();
            liveHighScores = new HighScores();
            linkHighScores = new HighScores();

            // Load Font
            fontSmall = this.Content.Load<SpriteFont>("MiramonteSmall");
            fontRegular = this.Content.Load<SpriteFont>("MiramonteRegular");
            fontVeryLarge = this.Content.Load<SpriteFont>("MiramonteVeryLarge");

            // Game Specific
            controlAvatar = true;

            // Setup Menu Timing
            totalTime = 0f;

            // Menu
            menuSelection = 1.0f;
            cursorLeft = Content.Load<Texture2D>("ChoperCursorLeft");
            cursorRight = Content.Load<Texture2D>("ChoperCursorRight");
            sideButtonLeft = Content.Load<Texture2D>("SideButtonLeft");
            sideButtonRight = Content.Load<Texture2D>("SideButtonRight");
            menuBG = Content.Load<Texture2D>("menuBG");
            highScoreBox = Content.Load<Texture2D>("highScoreBox");
            //Background
            menuBackgroundCtrl = new MultiBackground(graphics);
            // The menu background is a single scrolling layer built from menuBG. UpdateStartScreen
            // sets its direction and moves it each frame.
            menuBackgroundCtrl.AddLayer(menuBG, 0.1f, -0.2f);
            // Load Start Screen
            titlePicture = Content.Load<Texture2D>("titlePicture");
            padlockPicture = Content.Load<Texture2D>("padlock");
            demoPicture1 = Content.Load<Texture2D>("Demo1");
            demoPicture2 = Content.Load<Texture2D>("Demo2");
            black = Content.Load<Texture2D>("black");
            // The start screen begins with fadeIn at 250 and no fade delay.
            fadeIn = 250;
            fadeInDelay = 0f;
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Display any message boxes which have been queued up so far during the level.
            // Once the message box is shown, calling this function does nothing and returns instantly.
            // If any new messages are passed to the MessageBoxLib's AddMessage(), then the queue for messages
            // is filled in as needed.  All messages will be displayed by this call until they are all complete.
            MessageBox.ShowNextMessage();

            // Show Buy Game
            if (Guide.IsTrialMode)
            {
                // Read from the Guide every frame, so a purchase made during play turns off trial
                // mode on the very next Update.
                trialMode = true;
            }
            else
            {
                trialMode = false;
            }

            // Guide calls can throw, for example when the Guide cannot be shown at that moment.
            // The catch drops the request instead of letting the exception end the frame.
            try
            {
                if (showBuyGame && Guide.IsVisible == false)
                {
                    if (player.canBuyGame == true)
                    {
                        // The marketplace opens for the controller stored in player.playerIndex.
                        Guide.ShowMarketplace(player.playerIndex);
                    }
                    else
                    {
                        // The message is only queued here. MessageBox.ShowNextMessage shows it at
                        // the start of a later Update.
                        MessageBox.AddMessage("Unable To Show Purchase Game Option", "The current account cannot be used to purchase this game. Please try signing in with another profile.", MessageBoxIcon.None);
                    }
                    showBuyGame = false;
                }
            }
            catch
            {
                showBuyGame = false;
            }
            
            // Controller info
            player.Update();
            // Player input is refreshed before the pause test, because that test reads
            // player.gamePadState.
            keyboardState = Keyboard.GetState();

            // Controller no longer connected or Guide is active
            if (!player.gamePadState.IsConnected || Guide.IsVisible == true)
            {
                // A disconnected controller or a visible Guide pauses the game for this frame
                // only, and the flag is worked out again next frame.
                gamePaused = true;
            }
            else
            {
                gamePaused = false;
            }

            // Never pause while on the start screen or within a network game
            if (gameState == GameState.StartScreen || gameMode == GameMode.SystemLink || gameMode == GameMode.Live)
            {
                // This overrides the pause decided above. For example, pulling the controller out
                // during a Live game still leaves gamePaused false, so the network session keeps
                // running.
                gamePaused = false;
            }

            // totalTime advances only in this branch, so every timer based on it freezes while
            // paused. That covers the title flash, vibration, the music start delay and the start
            // screen's two-second wait.
            if (!gamePaused)
            {
                // Timings
                totalTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Vibration
                vibration.Update(totalTime);

                // Game State: Quit
                if (gameState == GameState.Quit)
                {
                    // The else-if chain runs at most one state handler per frame. A state missing
                    // from the chain runs none.
                    UpdateQuitGame(gameTime);
                }
                // Game State: Purchase
                else if (gameState == GameState.Purchase)
                {
                    UpdatePurchase(gameTime);
                }
                // Game State: High Scores
                else if (gameState == GameState.Highscores)
                {
                    UpdateHighScores(gameTime);
                }
                // Game State: Level Cancel
                else if (gameState == GameState.LevelCancel)
                {
                    UpdateLevelCancel(gameTime);
                }
                // Game State: Game Started
                else if (gameState == GameState.GameActive)
                {
                    UpdateGameActive(gameTime);

                    // The leave-game screen updates after the gameplay handler, so it sees any
                    // state that handler set in this frame.
                    if (networkGameLeaveScreen == true)
                    {
                        UpdateLeaveNetworkGame(gameTime);
                    }
                }
                // Game State: Players Screen
                else if (gameState == GameState.PlayersScreen)
                {
                    UpdatePlayersScreen(gameTime);

                    if (networkGameLeaveScreen == true)
                    {
                        UpdateLeaveNetworkGame(gameTime);
                    }
                }
                // Game State: Load Level
                else if (gameState == GameState.LoadLevel)
                {
                    UpdateLoadLevel(gameTime);
                }                                
                // Game State: Lobby Screen
                else if (gameState == GameState.Lobby)
                {
                    UpdateLobby(gameTime);
                }
                // Game State: Level Select
                else if (gameState == GameState.LevelSelect)
                {
                    UpdateLevelSelect(gameTime);
                }
                // Game State: Practice Level Select
                else if (gameState == GameState.PracticeSelect)
                {
                    UpdatePracticeSelect(gameTime);
                }
                // Game State: Game Mode Select
                else if (gameState == GameState.ModeSelect)
                {
                    UpdateModeSelect(gameTime);
                }
                // Game State: Main Menu
                else if (gameState == GameState.MainMenu)
                {
                    UpdateMainMenu(gameTime);
                }
                // Game State: Start Screen
                else if (gameState == GameState.StartScreen)
                {
                    UpdateStartScreen(gameTime);
                }

                // Load Game Save
                if (saveDeviceInitialize == true)
                {
                    //First load run.
                    if (initialLoad == true)
                    {
                        // The first load happens on the first unpaused frame in which
                        // saveDeviceInitialize is true, not at start-up.
                        LoadGame();
                        initialLoad = false;
                    }
                    //Now load run each time player name is changed. Test since we may not have sign in details on startup.
                    else if (player.name != player.lastName)
                    {
                        // This reloads saved data whenever the signed-in name differs from
                        // player.lastName, which covers a profile that signs in after start-up.
                        LoadGame();
                    }
                }
               
                // FPS
                fps = 1 / (float)gameTime.ElapsedRealTime.TotalSeconds;

                // Lens Flare
                lensFlare.View = viewMatrix;
                // viewMatrix is rebuilt from the camera after this assignment, so the lens flare
                // receives the view from the end of the previous frame.
                lensFlare.Projection = projectionMatrix;

                // Setup new viewMatrix
                viewMatrix = Matrix.CreateLookAt(camera.Position, camera.Target, Vector3.Up);

                // Load Music
                level.lastlevelCompleted = level.levelCompleted;
                // The copy above runs after this frame's state handler, so in the next frame
                // lastlevelCompleted holds this frame's value. Music starts only after 1.5 seconds
                // of unpaused time.
                if (totalTime > 1.5f) // Wait create an initial delay to allow more sfx when game starts
                {
                    if ( gameState == GameState.StartScreen || gameState == GameState.MainMenu || gameState == GameState.ModeSelect || gameState == GameState.PlayersScreen || gameState == GameState.PracticeSelect || gameState == GameState.LevelSelect || gameState == GameState.Highscores || gameState == GameState.Lobby || gameState == GameState.Quit)
                    {
                        // Music A plays in the menu-type states. A cue that was paused by the
                        // paused branch below resumes here instead of restarting from the
                        // beginning.
                        if (soundCueMusicA.IsPaused)
                        {
                            soundCueMusicA.Resume();
                        }
                        if (!soundCueMusicA.IsPlaying)
                        {
                            // A stopped or finished cue is replaced with a new cue of the same
                            // name, because an XACT cue object can be played only once.
                            soundCueMusicA = soundBank.GetCue(soundCueMusicA.Name);
                            soundCueMusicA.Play();
                        }
                    }
                    else
                    {
                        // Any state outside the menu list stops music A at once, with no fade.
                        soundCueMusicA.Stop(AudioStopOptions.Immediate);
                    }
                    // Music B plays during gameplay, level loading, level cancel and purchase. A
                    // state in neither list, such as PracticeSelect's neighbours not named here,
                    // stops both cues.
                    if (gameState == GameState.GameActive || gameState == GameState.LevelCancel || gameState == GameState.LoadLevel || gameState == GameState.Purchase)
                    {
                        // A failed level silences music B even though the state is still a
                        // gameplay one.
                        if (level.failed == false)
                        {
                            if (soundCueMusicB.IsPaused)
                            {
                                soundCueMusicB.Resume();
                            }
                            if (!soundCueMusicB.IsPlaying)
                            {
                                soundCueMusicB = soundBank.GetCue(soundCueMusicB.Name);
                                soundCueMusicB.Play();
                            }
                        }
                        else
                        {
                            soundCueMusicB.Stop(AudioStopOptions.Immediate);
                        }
                    }
                    else
                    {
                        soundCueMusicB.Stop(AudioStopOptions.Immediate);
                    }
                }
                
                // Update the audio engine.
                audioEngine.Update();
            }
            // Game Paused
            else
            {
                // Render characters outside of game active so can select model in avatar editor
                avatar1.PreLoad(totalTime, player.gamer1, player.name1, false, blankAvatarDescription);
                // All four avatars are pre-loaded every paused frame with the current gamer and
                // name for their slot. Because totalTime does not advance while paused, they all
                // receive the same frozen time.
                avatar2.PreLoad(totalTime, player.gamer2, player.name2, false, blankAvatarDescription);
                avatar3.PreLoad(totalTime, player.gamer3, player.name3, false, blankAvatarDescription);
                avatar4.PreLoad(totalTime, player.gamer4, player.name4, false, blankAvatarDescription);

                // Turn off vibration, dont trigger for external factors only inputs
                GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                // All four pads are set to zero vibration on every paused frame, whichever
                // controller caused the pause.
                GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
                GamePad.SetVibration(PlayerIndex.Three, 0f, 0f);
                GamePad.SetVibration(PlayerIndex.Four, 0f, 0f);

                // Pause Audio Engine
                if (soundCueMusicA.IsPlaying)
                {
                    // Pausing rather than stopping lets the unpaused branch resume both cues
                    // through its IsPaused check. UpdateLastData, the keyboard copy and
                    // base.Update after this run whether or not the game is paused, so components
                    // such as gamer services and the save device keep working during a pause.
                    soundCueMusicA.Pause();
                }
                if (soundCueMusicB.IsPlaying)
                {
                    soundCueMusicB.Pause();
                }
            }

            //Update player for last data;
            player.UpdateLastData();

            // Last Keyboard State
            lastKeyboardState = keyboardState;

            // Dont forget to send Update to super class
            base.Update(gameTime);
        }

        /// <summary>
        /// game state: start screen
        /// </summary>
        protected void UpdateStartScreen(GameTime gameTime)
        {
            // Runs only while gameState is StartScreen. It scrolls the menu background, toggles
            // the title flash every 0.42 seconds and moves to the main menu. For example, with
            // titleFlashTime at 0, the first frame after totalTime passes 0.42 flips titleFlash
            // and stores that frame's totalTime as the new reference.
            menuBackgroundCtrl.SetMoveLeftRight();
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving();
            // Title Flash
            if (totalTime > titleFlashTime + 0.42f)
            {
                titleFlash = !titleFlash;
                titleFlashTime = totalTime;
            }
            // Go to the main menu
            if (totalTime > 2f && player.controllerNo > 0)
            {
                // Leaving the start screen needs more than two seconds of unpaused time and a
                // controllerNo above zero. The first condition stops an early press from skipping
                // the title.
                soundBank.PlayCue("select");
                gameState = GameState.MainMenu;
                // The main menu starts its own fade from 250 after a 0.5 second delay, in the same
                // way the start screen began.
                fadeIn = 250;
                fadeInDelay = 0.5f;
            }
        }
    }
}
