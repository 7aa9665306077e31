using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
	/// <summary>
	/// A Sprite that moves in a straight line and turns inactive once it has travelled its
	/// RangeCounter in pixels.
	/// </summary>
	class Projectile : Sprite
	{
		public int Type; // what type of projectile it is
		public int Class; // class of projectile (uses for collisions)
		float startVelocity;
		public float RangeCounter; // range of projectile in terms of pixels travelled
		public int Damage;
		public int PlayerWhoShot;
		/// <summary>
		/// PlayerWhoShot values that are not a player index: enemy shots use -1.
		/// </summary>
		public enum Firer { ENEMY = -1 }

		public Projectile(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, float angle, int type, int flipFlop)
			: base(animation, texture, position, velocity, angle)
		{
			// Type 2 walls: wrap in Wrap mode, bounce with the heading realigned in Bouncy mode,
			// and deactivate off screen in Neutral, Damaging or Deadly mode.
			SpriteType = 2; // sets corrent wall mode

			Type = type;

			Class = 0; // normal

			// move bullet to correct position in front of ship
			if (Type == 0)
			{
				Damage = 2;
				RangeCounter = Options.MGRange;

				startVelocity = 30;
				MaxSpeed = 30;
				CollisionPadding = -1;

				// Player shots keep a share of the shooter's velocity plus a fixed muzzle speed
				// along the facing; angle 0 points up the screen.
				Velocity = velocity * Options.ProjectileVelocityPercent + AngleToVector(angle) * startVelocity;

				// alternating positions FLIPFLOP!
				if (flipFlop == 0)
				{
					// +90° is the ship's right side and -90° its left, so alternating flipFlop 0
					// and 1 fires from two barrels 10 px apart each side. Other values fire from
					// the centre.
					float angle2 = angle + DegToRad(90);
					Vector2 direction = AngleToVector(angle2);
					Position += direction * 10;
				}
				else if (flipFlop == 1)
				{
					float angle3 = angle - DegToRad(90);
					Vector2 dir2 = AngleToVector(angle3);
					Position += dir2 * 10;
				}
			}
			else if (Type == 1) // grape gun
			{
				Damage = 2;
				RangeCounter = Options.GGRange;

				startVelocity = 30;
				MaxSpeed = 30;
				CollisionPadding = -1;

				Velocity = velocity * Options.ProjectileVelocityPercent + AngleToVector(angle) * startVelocity;

				// alternating positions FLIPFLOP!
				if (flipFlop == 0)
				{
					// Three barrels: 0 is right 5 px, 1 is centre and 2 is left 5 px.
					float angle2 = angle + DegToRad(90);
					Vector2 direction = AngleToVector(angle2);
					Position += direction * 5;
				}
				else if (flipFlop == 1)
				{

				}
				else if (flipFlop == 2)
				{
					float angle3 = angle - DegToRad(90);
					Vector2 dir2 = AngleToVector(angle3);
					Position += dir2 * 5;
				}
			}
			else if (Type == 2) // spread gun (UPGRADE for MG)
			{
				Damage = 2;
				RangeCounter = Options.SpreadRange;

				startVelocity = 30;
				MaxSpeed = 30;
				CollisionPadding = -1;

				Velocity = velocity * Options.ProjectileVelocityPercent + AngleToVector(angle) * startVelocity;

				// Five-way fan: 0 to 4 fire at +10°, +5°, 0°, -5° and -10°. 2 keeps Rotation equal
				// to angle.
				if (flipFlop == 0)
				{
					float angle2 = angle + DegToRad(90);
					Vector2 direction = AngleToVector(angle2);
					Position += direction * 5;

					Rotation = angle + DegToRad(10);
				}
				else if (flipFlop == 1)
				{
					float angle2 = angle + DegToRad(90);
					Vector2 direction = AngleToVector(angle2);
					Position += direction * 2.5f;

					Rotation = angle + DegToRad(5);
				}
				else if (flipFlop == 2)
				{
				}
				else if (flipFlop == 3)
				{
					float angle2 = angle - DegToRad(90);
					Vector2 direction = AngleToVector(angle2);
					Position += direction * 2.5f;

					Rotation = angle - DegToRad(5);
				}
				else if (flipFlop == 4)
				{
					float angle2 = angle - DegToRad(90);
					Vector2 direction = AngleToVector(angle2);
					Position += direction * 5;

					Rotation = angle - DegToRad(10);
				}

				// Turns the combined velocity onto the fanned heading and keeps its size, so a
				// drifting ship still fires a symmetric fan.
				Velocity = VectorToSpeed(Velocity) * AngleToVector(Rotation);
			}
			else if (Type == 3) // laser (UPGRADE for MG)
			{
				Class = 1;
				Damage = 10;
				RangeCounter = Options.LaserRange;

				startVelocity = 20;
				MaxSpeed = 30f;
				CollisionPadding = 1;//small cause 'beam' width only

				Velocity = velocity * Options.ProjectileVelocityPercent + AngleToVector(angle) * startVelocity;
			}

			else if (Type == 4) // PLASMA CANNON
			{
				Class = 1;
				Damage = 50;
				RangeCounter = Options.PlasmaRange;

				startVelocity = 20;
				MaxSpeed = 30f;
				CollisionPadding = 1;//small cause 'beam' width only

				Velocity = velocity * Options.ProjectileVelocityPercent + AngleToVector(angle) * startVelocity;
			}
			else if (Type == 5) // DISTORTION FIELD
			{
				Class = 1;
				Damage = 0; 
				RangeCounter = Options.DistortionRange;

				startVelocity = 20;
				MaxSpeed = 30f;
				CollisionPadding = 1;//small cause 'beam' width only

				Velocity = velocity * Options.ProjectileVelocityPercent + AngleToVector(angle) * startVelocity;
			}

			else if (Type == 100) // Basic ship gun
			{
				Damage = 4;
				RangeCounter = Options.EnemyBulletRange;

				startVelocity = 25;
				MaxSpeed = 30;
				CollisionPadding = -1;

				// Enemy shots ignore the shooter's motion and always leave at exactly
				// startVelocity.
				Velocity = startVelocity * AngleToVector(angle);

				// alternating positions FLIPFLOP!
				if (flipFlop == 0)
				{
					float angle2 = angle + DegToRad(90);
					Vector2 direction = AngleToVector(angle2);
					Position += direction * 10;
				}
				else if (flipFlop == 1)
				{
					float angle2 = angle - DegToRad(90);
					Vector2 direction = AngleToVector(angle2);
					Position += direction * 10;
				}
			}
			else if (Type == 101) // W Class Warship gun
			{
				Class = 1;
				Damage = 4;
				RangeCounter = Options.EnemyLaser1Range;

				startVelocity = 20;
				MaxSpeed = 30f;
				CollisionPadding = 1;

				Velocity = startVelocity * AngleToVector(angle);
			}
			else if (Type == 102) // Big UFO
			{
				Class = 1;
				Damage = 20;
				RangeCounter = Options.EnemyUFOLaserRange;

				startVelocity = 20;
				// MaxSpeed is below startVelocity, so the first Update clamps this shot from 20 to
				// 15 px per frame.
				MaxSpeed = 15f;
				CollisionPadding = 1;

				Velocity = startVelocity * AngleToVector(angle);
			}
			else if (Type == 103) // Y Warship gun
			{
				Class = 1;
				Damage = 10;
				RangeCounter = Options.EnemyLaser2Range;

				startVelocity = 20;
				MaxSpeed = 30f;
				CollisionPadding = 1;

				Velocity = startVelocity * AngleToVector(angle);
			}
			else if (Type == 104) // Moth Class
			{
				Class = 1;
				Damage = 20;
				RangeCounter = Options.EnemyUFOLaserRange;

				startVelocity = 12;
				MaxSpeed = 15f;
				CollisionPadding = 1;

				Velocity = startVelocity * AngleToVector(angle);
			}
			else if (Type == 200)
			{
				Damage = 100;
				RangeCounter = Options.MGRange;

				startVelocity = 30;
				MaxSpeed = 30;
				CollisionPadding = 0;

				Velocity = velocity * Options.ProjectileVelocityPercent + AngleToVector(angle) * startVelocity;
			}
		}

		/// <summary>
		/// The range check comes before the move, so a shot stops on the update after its counter
		/// drops to zero or below. For example, 100 px at 30 px per frame gives 4 moves (120 px),
		/// and the 5th Update deactivates it.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			// so bullets go away after Range is reached (dist = speed * time = speed * 1 (since we update once per frame)
			if (RangeCounter <= 0)
			{
				Active = false;
			}
			else
			{
				RangeCounter -= VectorToSpeed(Velocity);
			}

			base.Update(gameTime); // update animation & position


			ParticleEffectManager.AddLaserThrustParticles(Position, Velocity, Rotation, Type);
		}

		public override void Draw(SpriteBatch spritebatch)
		{
			base.Draw(spritebatch);
		}

	}
}
