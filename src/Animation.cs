#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace World_Destroyers
{
	/// <summary>
	/// Plays frames from a sprite sheet laid out in rows of framesPerRow. It reports one-shot
	/// trigger and hit frames, and in Normal wall mode it draws extra copies across the screen
	/// edges.
	/// </summary>
	class Animation
	{
		#region Declarations
		// Image representing the collection of images used for animation
	    Texture2D spriteStrip;

		// Scale of the sprite onscreen
		float scale;

		// Time since we last updated the frame
		int elapsedTime;

		// Time we display a frame until the next one
		int frameTime;

		// The number of frames that the animation contains
		int frameCount;

		// The index of the current frame we are displaying
		int currentFrame;

		// The color of the frame we will be displaying
		Color color;

		// The area of the image strip we want to display
		Rectangle sourceRect;

		// The area where we want to display the image strip in the game
		Rectangle destinationRect;

		/// <summary>
		/// Used only when frameTime is -1, to keep frame 0 on the very first update.
		/// </summary>
		bool firstUpdate = true;
        /// <summary>
        /// Only X and Y are used, as an offset added to the draw position in Draw.
        /// </summary>
        public Rectangle offsetRect = new Rectangle(0, 0, 0, 0);
        int framesPerRow;
        int currentRow;
        int currentCol;
        /// <summary>
        /// Draw skips the animation until Update or UpdatePosition has built the rectangles.
        /// </summary>
        bool isUpdated = false;
        public bool WrapAroundDraw = true;

		// Width of a given frame
		public int FrameWidth
		{
			get { return frameWidth; }
		}
		int frameWidth;

		// Height of a given frame
		public int FrameHeight
		{
			get { return frameHeight; }
		}
		int frameHeight;

		// The state of the Animation
		bool active;

		// Determines if the animation will keep playing or deactivate after one run
		bool looping;

		// Determines if the animation will keep playing or deactivate after one run
		public bool Looping
		{
			get { return looping; }
		}

		// The state of the Animation
		public bool Active
		{
			get { return active; }
			// Deactivating clears isUpdated, so a reactivated animation draws nothing until its
			// rectangles are rebuilt.
			set
			{
				active = value;
				if (active == false)
				{
					isUpdated = false;
				}
			}
		}       

		// Position of the Animation relative to the upper left side of the screen
		public Vector2 Position;

		// The orign we are using to rotate and scale the animation
	    public Vector2 Origin;

		// The rotation of the entity we are operating on 
		public float Angle;

		// The scale of the sprite
		public float Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		// SpriteFX we will use to flip the image
	    public SpriteEffects SpriteFX;

		// The color of the animation
		public Color Color
		{
			get { return color; }
			set { color = value; }
		}
		/// <summary>
		/// Applied only in Draw. DrawSimple uses the plain color.
		/// </summary>
		public float ColorMultiplier;

		// Must be the frame number to trigger another draw effect in the game
		int TriggerFrame;

		// Designates if the trigger frame of an animation has been pulled
		public bool TriggerPulled;

		// Did we already trigger a flag?
		bool TriggerAlreadyPulled;

		// Optional
		int HitFrame;

		// Designates if the hit frame animation has occurred
		public bool IsHitFrame;
		bool DisableHitFrame;

		// Designates if the fading animation is complete
		public bool FadeComplete;

		// Determines the layer that the animations should be drawn at
		public float DrawDepth;
		#endregion

		#region Methods

		public void Initialize(Texture2D texture, Vector2 position, Vector2 origin, int frameWidth, int frameHeight, int frameCount, int frametime, int triggerFrame, int hitFrame, Color color, float scale, bool looping, float drawDepth)
		{
			// This overload treats the sheet as a single row, so currentRow never advances.
			framesPerRow = frameCount;
            currentRow = 0;
            currentCol = 0;
            WrapAroundDraw = true;
            offsetRect = new Rectangle(0, 0, 0, 0);
            isUpdated = false;

            // Keep a local copy of the values passed in
            this.color = color;
			this.frameWidth = frameWidth;
			this.frameHeight = frameHeight;
			this.frameCount = frameCount;
            this.frameTime = frametime;
			this.scale = scale;
			this.looping = looping;
			this.Position = position;
			this.Origin = origin;
			this.spriteStrip = texture;

			this.TriggerFrame = triggerFrame;
			this.TriggerPulled = false;
			this.TriggerAlreadyPulled = false;
			this.HitFrame = hitFrame;
			this.IsHitFrame = false;
			this.DisableHitFrame = false;
			this.ColorMultiplier = 1.0f;
			this.FadeComplete = true;

			// Set the time to zero
			elapsedTime = 0;
			currentFrame = 0;

			firstUpdate = true;

			// Set the Animation to active by default
			Active = true;

			this.DrawDepth = drawDepth;
		}

        public void Initialize(Texture2D texture, Vector2 position, Vector2 origin, int frameWidth, int frameHeight, int frameCount, int frametime, int triggerFrame, int hitFrame, Color color, float scale, bool looping, float drawDepth, int framesPerRow)
        {
            // With a multi-row sheet, 10 frames at 4 per row are laid out in rows of 4, 4 and 2.
            this.framesPerRow = framesPerRow;
            this.currentRow = 0;
            this.currentCol = 0;
            WrapAroundDraw = true;
            offsetRect = new Rectangle(0, 0, 0, 0);
            isUpdated = false;

            // Keep a local copy of the values passed in
            this.color = color;
            this.frameWidth = frameWidth;
            this.frameHeight = frameHeight;
            this.frameCount = frameCount;
            this.frameTime = frametime;
            this.scale = scale;
            this.looping = looping;
            this.Position = position;
            this.Origin = origin;
            this.spriteStrip = texture;

            this.TriggerFrame = triggerFrame;
            this.TriggerPulled = false;
            this.TriggerAlreadyPulled = false;
            this.HitFrame = hitFrame;
            this.IsHitFrame = false;
            this.DisableHitFrame = false;
            this.ColorMultiplier = 1.0f;
            this.FadeComplete = true;

            // Set the time to zero
            elapsedTime = 0;
            currentFrame = 0;

            firstUpdate = true;

            // Set the Animation to active by default
            Active = true;

            this.DrawDepth = drawDepth;
        }

		/// <summary>
		/// The Update method from the GameScreen class will use
		/// the Update method defined here to advance to the 
		/// next frame in the animation.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		public void Update(GameTime gameTime)
		{
			// Do not update the game if we are not active
			if (Active == false)
            {
                isUpdated = false;
				return;
            }

			// Update the elapsed time
			elapsedTime += (int)gameTime.ElapsedGameTime.TotalMilliseconds;

			// If we are disabling the hit frame
			if (true == DisableHitFrame)
			{
				IsHitFrame = false;
			}

			// If the time we want to display a frame has been
			// passed, show the next frame
			if (frameTime == -1)
			{
				// A frameTime of -1 advances one frame every update, whatever time has passed.
				currentFrame++;
                currentCol++;

                // This is true when the last column of the current row has been passed. With 4 per
                // row it happens at frames 4 and 8. The row advances only if the sheet has more
                // than one row.
                if (currentFrame - framesPerRow * (1 + currentRow) == 0)
                {
                    currentCol = 0;
                    if (frameCount > framesPerRow)
                    { currentRow++; }
                }
                if (currentFrame == frameCount)
                {
                    currentFrame = 0;
                    currentCol = 0;
                    currentRow = 0;
                    if(!Looping)
                    {Active = false;}
                }
                // On the first update the increment is undone, so frame 0 is shown first.
                if (true == firstUpdate)
                {
                    currentFrame = 0;
                    currentCol = 0;
                    currentRow = 0;
                    firstUpdate = false;
                }
			}
            else if(elapsedTime > frameTime)
            {
                currentFrame++;
                currentCol++;

                if (currentFrame - framesPerRow * (1 + currentRow) == 0)
                {
                    currentCol = 0;
                    if (frameCount > framesPerRow)
                    { currentRow++; }
                }

                // A TriggerFrame of 0 disables triggering. TriggerPulled is true only until the
                // next frame advance, and fires once per Initialize.
                if (TriggerFrame > 0)
                {
                    if (true == TriggerAlreadyPulled)
                    {
                        TriggerPulled = false;
                    }
                    else if (currentFrame == TriggerFrame && !TriggerAlreadyPulled)
                    {
                        TriggerPulled = true;
                        TriggerAlreadyPulled = true;
                    }
                }
                
                // IsHitFrame is set on the hit frame. Once DisableHitFrame is set, the next Update
                // clears it at the top, so it is true for one update each time that frame is
                // reached.
                if (HitFrame > 0)
                {
                    if (currentFrame == HitFrame)
                    {
                        IsHitFrame = true;
                        DisableHitFrame = true;
                    }
                    else
                    {
                        IsHitFrame = false;
                    }
                }

                // If the currentFrame is equal to frameCount reset currentFrame to zero
                if (currentFrame == frameCount)
				{
					currentFrame = 0;
                    currentCol = 0;
                    currentRow = 0;
					// If we are not looping deactivate the animation
					if (Looping == false)
						Active = false;
				}
                // Reset the elapsed time to zero
                elapsedTime = 0;
            }

			// Grab the correct frame in the image strip by multiplying the current column and row by the frame size
			sourceRect = new Rectangle(currentCol * FrameWidth, currentRow * FrameHeight, FrameWidth, FrameHeight);

			// Method to display the image strip in the game
			// Calculate the destination rectangle (this is the rectangle that represents where on the screen 
			// the image will be drawn and the scale at which the image will be drawn)
			destinationRect = new Rectangle((int)Position.X, (int)Position.Y, (int)(FrameWidth * Scale), (int)(FrameHeight * Scale));
            isUpdated = true;
		}

        /// <summary>
        /// Rebuilds the rectangles for the current position and frame without advancing time or
        /// frames.
        /// </summary>
        public void UpdatePosition()
        {
            sourceRect = new Rectangle(currentCol * FrameWidth, currentRow * FrameHeight, FrameWidth, FrameHeight);
            destinationRect = new Rectangle((int)Position.X, (int)Position.Y, (int)(FrameWidth * Scale), (int)(FrameHeight * Scale));
            isUpdated = true;
        }

		/// <summary>
		/// Assumes a single-row sheet: the column is set to the frame number and the row to 0.
		/// </summary>
		public void SetNextFrame(int frameNumber)
		{
			currentFrame = frameNumber;
            currentCol = frameNumber;
            currentRow = 0;
		}

		/// <summary>
		/// Draw the Animation to the screen
		/// </summary>
		/// <param name="spriteBatch">Used to display animation</param>
		public void DrawSimple(SpriteBatch spriteBatch, Vector2 position)
		{
			if (Active == true)
			{
				spriteBatch.Draw(spriteStrip, position, sourceRect, color,
                    Angle, Origin, scale, SpriteFX, DrawDepth );
			}
		}
        public void Draw(SpriteBatch spriteBatch)
        {
            if (Active == true && isUpdated == true)
            {
                // Multiplying the color scales every channel, including alpha. For example, 0.5
                // halves both brightness and opacity.
                Color tempColor = color * ColorMultiplier;
                spriteBatch.Draw(spriteStrip, new Rectangle(destinationRect.X + offsetRect.X, destinationRect.Y + offsetRect.Y,
                        destinationRect.Width, destinationRect.Height), sourceRect, tempColor,
                   Angle, Origin, SpriteFX, DrawDepth);

                // Copies on the opposite edges are drawn only in WrapAround wall mode, and only
                // when wrapping is enabled for this animation.
                if (Options.CurrentWallMode == Options.WallModes.WrapAround && WrapAroundDraw == true)
                {
                    Vector2 halfDistance = new Vector2(0, 0);
                    // This is how far the rotated frame extends left and up from its origin. At 90
                    // degrees with origin (32, 16), it gives X = 16 and Y = 32.
                    halfDistance.X = (float)(Math.Abs(Math.Cos(Angle) * Origin.X) + Math.Abs(Math.Sin(Angle) * Origin.Y));
                    halfDistance.Y = (float)(Math.Abs(Math.Cos(Angle) * Origin.Y) + Math.Abs(Math.Sin(Angle) * Origin.X));

                    // The frame crosses the left edge, so a copy is drawn one screen width to the
                    // right. A copy at the matching corner is added when it also crosses the top
                    // or bottom.
                    if (destinationRect.X - halfDistance.X < 0 )
                    {
                        spriteBatch.Draw(spriteStrip, new Rectangle(destinationRect.X + GlobalVariables.ResolutionX, destinationRect.Y,
                                destinationRect.Width, destinationRect.Height), sourceRect, tempColor,
                           Angle, Origin, SpriteFX, DrawDepth);

                        if (destinationRect.Y - halfDistance.Y < 0)
                        {
                            spriteBatch.Draw(spriteStrip, new Rectangle(destinationRect.X + GlobalVariables.ResolutionX, destinationRect.Y + GlobalVariables.ResolutionY,
                                    destinationRect.Width, destinationRect.Height), sourceRect, tempColor,
                               Angle, Origin, SpriteFX, DrawDepth);
                        }
                        else if (destinationRect.Y - halfDistance.Y + Math.Abs(Math.Cos(Angle) * destinationRect.Height) + Math.Abs(Math.Sin(Angle) * destinationRect.Width) > GlobalVariables.ResolutionY)
                        {
                            spriteBatch.Draw(spriteStrip, new Rectangle(destinationRect.X + GlobalVariables.ResolutionX, destinationRect.Y - GlobalVariables.ResolutionY,
                                    destinationRect.Width, destinationRect.Height), sourceRect, tempColor,
                               Angle, Origin, SpriteFX, DrawDepth);
                        }
                    }
                    else if (destinationRect.X - halfDistance.X + Math.Abs(Math.Cos(Angle)* destinationRect.Width) + Math.Abs(Math.Sin(Angle) * destinationRect.Height) > GlobalVariables.ResolutionX )
                    {
                        spriteBatch.Draw(spriteStrip, new Rectangle(destinationRect.X - GlobalVariables.ResolutionX, destinationRect.Y,
                                destinationRect.Width, destinationRect.Height), sourceRect, tempColor,
                           Angle, Origin, SpriteFX, DrawDepth);

                        if (destinationRect.Y - halfDistance.Y < 0)
                        {
                            spriteBatch.Draw(spriteStrip, new Rectangle(destinationRect.X - GlobalVariables.ResolutionX, destinationRect.Y + GlobalVariables.ResolutionY,
                                    destinationRect.Width, destinationRect.Height), sourceRect, tempColor,
                               Angle, Origin, SpriteFX, DrawDepth);
                        }
                        else if (destinationRect.Y - halfDistance.Y + Math.Abs(Math.Cos(Angle) * destinationRect.Height) + Math.Abs(Math.Sin(Angle) * destinationRect.Width) > GlobalVariables.ResolutionY)
                        {
                            spriteBatch.Draw(spriteStrip, new Rectangle(destinationRect.X - GlobalVariables.ResolutionX, destinationRect.Y - GlobalVariables.ResolutionY,
                                    destinationRect.Width, destinationRect.Height), sourceRect, tempColor,
                               Angle, Origin, SpriteFX, DrawDepth);
                        }
                    }

                    // The vertical copy is checked separately from the horizontal one, so a frame
                    // in a corner gets up to four draws in total.
                    if (destinationRect.Y - halfDistance.Y < 0)
                    {
                        spriteBatch.Draw(spriteStrip, new Rectangle(destinationRect.X, destinationRect.Y + GlobalVariables.ResolutionY,
                                destinationRect.Width, destinationRect.Height), sourceRect, tempColor,
                           Angle, Origin, SpriteFX, DrawDepth);
                    }
                    else if (destinationRect.Y - halfDistance.Y + Math.Abs(Math.Cos(Angle) * destinationRect.Height) + Math.Abs(Math.Sin(Angle) * destinationRect.Width) > GlobalVariables.ResolutionY)
                    {
                        spriteBatch.Draw(spriteStrip, new Rectangle(destinationRect.X, destinationRect.Y - GlobalVariables.ResolutionY,
                                destinationRect.Width, destinationRect.Height), sourceRect, tempColor,
                           Angle, Origin, SpriteFX, DrawDepth);
                    }
                }
            }
        }

		#endregion
	}
}
