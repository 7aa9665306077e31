/*
 * Asteroid-style enemy whose constructor picks a random spin and sets damage, health, weight,
 * impact and points by EnemyType. Update adds friction, warp-in growth, off-screen entry and stun
 * expiry on top of the base Enemy update. An asteroid spawned off screen skips wall checks and
 * wrap-around drawing until it is well inside the play area.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    class Asteroid : Enemy
	{
		public Asteroid(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, int enemytype, float angle, 
                        bool isSpawningOnScreen, bool isNotWorthPoints = false) : base(animation, texture, position, velocity, enemytype, angle)
		{
			CollisionPadding = 0;

            // Next(1, 4) yields 1, 2 or 3 because the upper bound is exclusive, and that value
            // goes through DegToRad as the per-update spin.
            RotationRate = DegToRad(EnemyManager.random.Next(1, 4));
            
            // Next(0, 2) yields 0 or 1; mapping 0 to -1 leaves a sign of -1 or +1 that picks the
            // spin direction.
            int negOrPos = EnemyManager.random.Next(0, 2);
            if(negOrPos == 0 ){ negOrPos = -1; }

            RotationRate *= negOrPos;
       
            MaxSpeed = 15;
            PreferredSpeed = 10;

            if (false == isSpawningOnScreen)
            {
                isOffScreen = true;
                Animations.WrapAroundDraw = false;
                disableWallCheck = true;
            }

            // Small
			if (EnemyType == 0)
			{
                HordePointValue = GlobalVariables.PointAsteroidSmall;
                RetroPointValue = GlobalVariables.PointAsteroidSmall;
				
                Damage = 10;
				Health = 1;
                WeightScaler = 0.8f;
                ImpactPower = .25f;
			}
            // Medium
			else if (EnemyType == 1)
			{
                HordePointValue = GlobalVariables.PointAsteroidMedium;
                RetroPointValue = RetroPointValue = GlobalVariables.PointAsteroidMedium/2;
				
                Damage = 25;
                // With one player the bonus term is multiplied by zero, so health is exactly the
                // base value of 4; each extra player adds one more bonus share of that base.
                Health = 4 * (1 + (Options.AsteroidHealthBonusPercent * (Options.NumberOfPlayers - 1)));
                WeightScaler = 0.6f;
                ImpactPower = .75f;
                CollisionPadding = 1;
			}
            // Large
			else if (EnemyType == 2)
			{
                HordePointValue = GlobalVariables.PointAsteroidLarge;
                RetroPointValue = RetroPointValue = GlobalVariables.PointAsteroidLarge/ 5;
				
                Damage = 50;
                Health = 8 * (1 + (Options.AsteroidHealthBonusPercent * (Options.NumberOfPlayers - 1)));
                WeightScaler = 0.4f;
                ImpactPower = 1.75f;
                CollisionPadding = 2;
			}
            // Giant
			else if (EnemyType == 3)
			{
                HordePointValue = GlobalVariables.PointAsteroidGiant;
				
                Damage = 100;
                Health = 30 * (1 + (Options.AsteroidHealthBonusPercent * (Options.NumberOfPlayers - 1)));
                WeightScaler = 0.2f;
                ImpactPower = 3.75f;
                CollisionPadding = 3;
			}
            // Station
            else if (EnemyType == 100)
            {
                Damage = 9999;
                HordePointValue = 0;
                Health = 99999;
                MaxSpeed = 0;
                PreferredSpeed = 0;

                WeightScaler = 0;

                CollisionPadding = 2;
            }
            // Retro Large
            else if (EnemyType == 101)
            {
                Damage = 50;
                HordePointValue = GlobalVariables.PointAsteroidLarge;
                Health = 8 * (1 + (Options.AsteroidHealthBonusPercent * (Options.NumberOfPlayers - 1)));
                WeightScaler = 0.4f;
                ImpactPower = 1.75f;
                CollisionPadding = 2;
            }


            // Runs after the type branches so it overrides any horde value they set;
            // RetroPointValue is left as it is.
            if(isNotWorthPoints)
            {
                HordePointValue = 0;
            }
		}

        public void SetupIsWarping()
        {
            isWarping = true;
            Animations.Scale = 0;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            this.ApplyFriction();

            // Only one of warping, off-screen entry or stun countdown runs per update, in that
            // priority, so a stun timer pauses while the asteroid is warping or off screen;
            // rotation below is applied in every case.
            if (isWarping)
            {
                this.UpdateWarping();
            }
            else if (isOffScreen)
            {
                //Check if on screen yet
                CheckifOnScreen();	
            }
            else if (whoStunned >= 0)
            {
                stunTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (stunTimer <= 0)
                { whoStunned = -1; }
            }

            this.Rotation += RotationRate;
        }

        void ApplyFriction()
        {
            // Removes 0.03 of speed per update along the current direction while above
            // PreferredSpeed; a speed of 12 against a PreferredSpeed of 10 takes 67 updates to
            // fall to 9.99.
            if (VectorToSpeed(Velocity) > PreferredSpeed)
            {
                Vector2 normalized = Vector2.Normalize(Velocity) * 0.03f;
                Velocity -= normalized;
            }
        }

        void UpdateWarping()
        {
            // Scale starts at 0 from SetupIsWarping and grows 0.05 per update, so the asteroid
            // reaches full size after about 20 updates and is clamped to exactly 1.
            Animations.Scale += .05f;
            if (Animations.Scale >= 1f)
            {
                Animations.Scale = 1f;
                isWarping = false;
            }
        }

        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);
        }

		void CheckifOnScreen()
		{
			// Requires the position to be one frame width inside every edge of a 1920 by 1080 area
			// before wall checks and wrap-around drawing are switched back on.
			if (this.Position.X - Animations.FrameWidth > 0 &&
				this.Position.X + Animations.FrameWidth < 1920 &&
				this.Position.Y - Animations.FrameWidth > 0 &&
				this.Position.Y + Animations.FrameWidth < 1080)
			{
				isOffScreen = false;
                disableWallCheck = false;
                Animations.WrapAroundDraw = true;
			}
		}
	}
}
