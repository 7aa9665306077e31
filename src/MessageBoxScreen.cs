using System;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    /// <summary>
    /// Popup confirmation box. A select or cancel input raises Accepted or Cancelled with the index
    /// of the player who pressed it, then closes the box.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        string Message;
        Texture2D gradientTexture;
        SpriteFont font;

        InputAction menuSelect;
        InputAction menuCancel;
        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor automatically includes the standard "A=ok, B=cancel"
        /// usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message, int controlTextIndex = 0)
        {
            // controlTextIndex picks the prompt appended to the message. Only 1 selects the
            // OK-only text. 0, negative values and anything 2 or above all fall back to the
            // OK/Cancel text.
            string[] controlsIndiciesForText = new string[2] { "\nA Button, Enter - OK\nB Button, Esc - Cancel", "\nA Button, Enter - OK" };
            if (controlTextIndex > 0 && controlTextIndex <= controlsIndiciesForText.Length - 1)
            {
               Message = (message + controlsIndiciesForText[controlTextIndex]);
            }
            else
            {
                Message = (message + controlsIndiciesForText[0]);
            }
 

            // Marks this as a popup, so the screen manager keeps the screens beneath it in place
            // instead of covering them.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            // The trailing true means only a fresh press counts, so holding a button does not fire
            // Accepted on every frame.
            menuSelect = new InputAction(
                new Buttons[] { Buttons.A, Buttons.Start },
                new Keys[] { Keys.Space, Keys.Enter },
                true);
            menuCancel = new InputAction(
                new Buttons[] { Buttons.B, Buttons.Back },
                new Keys[] { Keys.Escape, Keys.Back },
                true);

        }

        // The overloads below only pick the prompt; the box is always sized to its text. The
        // callers pass true, Medium and Warning for notices (OK only, like passing 1) and Small
        // and Yes_No for confirmations that have an Accepted handler (OK/Cancel, like passing 0).
        public enum Size { Small, Medium }
        public enum AlertLevel { Warning }
        public enum MessageBoxType { Yes_No }

        public MessageBoxScreen(string message, bool okOnly)
            : this(message, okOnly ? 1 : 0)
        {
        }

        public MessageBoxScreen(string message, Size size)
            : this(message, size == Size.Medium ? 1 : 0)
        {
        }

        public MessageBoxScreen(string message, AlertLevel alertLevel)
            : this(message, 1)
        {
        }

        public MessageBoxScreen(string message, MessageBoxType messageBoxType)
            : this(message, 0)
        {
        }


        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent MessageBoxScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // A preserved instance still holds its texture and font, so content is loaded only on
            // a fresh activation.
            if (!instancePreserved)
            {
                ContentManager content =ScreenManager.Game.Content;

                gradientTexture = Resources.gradientTexture;

                font = content.Load<SpriteFont>("Fonts/menufont");
                // The font comes from the Game's shared ContentManager, so this LineSpacing change
                // applies to every other user of "Fonts/menufont" loaded through it.
                font.LineSpacing = 30;
            }
        }




        #endregion

        #region Handle Input
        
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            PlayerIndex playerIndex;

            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted and
            // Cancelled events, so they can tell which player triggered them.
            if (menuSelect.Evaluate(input, ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // The event is raised before ExitScreen, so handlers run while the box is still on
                // the screen stack.
                ExitScreen();
            }
            else if (menuCancel.Evaluate(input, ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }
        #endregion
        #region Draw

        
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            
            // Darkens the screens underneath to at most two thirds black at full transition, so
            // they stay faintly visible.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2f / 3f);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Centring uses the virtual resolution rather than the viewport, because the sprite
            // batch below is scaled by ScreenManager.Scale.
            Vector2 viewportSize = new Vector2((float)ScreenManager.VirtualWidth, (float)ScreenManager.VirtualHeight);

            Vector2 textSize = font.MeasureString(Message);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            try
            {
                // The gradient is padded 32 units left and right and 16 above and below the text.
                // For example, text 400x90 gives a 464x122 box.
                Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - 32,
                                                              (int)textPosition.Y - 16,
                                                              (int)textSize.X + 64,
                                                              (int)textSize.Y + 32);

                Color color = Color.White * TransitionAlpha;

                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, null ,ScreenManager.Scale);

                // With BackToFront sorting, the gradient at depth .1 is drawn behind the text at
                // depth .05.
                spriteBatch.Draw(gradientTexture, backgroundRectangle, null, color, 0, Vector2.Zero, SpriteEffects.None, .1f);
                spriteBatch.DrawString(font, Message, textPosition, color,0f, Vector2.Zero, 1, SpriteEffects.None,.05f);

                spriteBatch.End();
            }
            catch (Exception e)
            {
                e.GetBaseException();
            }
        }


        #endregion
    }

    internal class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex playerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; } 
        }
    }

}
