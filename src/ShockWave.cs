/*
 * An expanding, fading blast that stuns and damages enemies inside its radius and, outside co-op
 * mode, also affects other players. Update runs only while the animation is active and picks one
 * of three routines by Type. Each routine grows Scale, lowers ColorMultiplier, advances the
 * animation, and then tests distances against a radius derived from frame width and scale. Once
 * ColorMultiplier reaches zero the routine sets the animation inactive, which ends all further
 * work in Update. Enemies whose whoStunned already equals the shooter are skipped, and so are
 * players whose index equals PlayerWhoShot.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace World_Destroyers
{
    class ShockWave
    {
        public Animation Animations;

        public int PlayerWhoShot;
        /// <summary>
        /// Only the values 0, 1 and 2 are handled; any other Type makes Update do nothing.
        /// </summary>
        public int Type; // 0 = Repulser, 1 = Disruptor; 2 = Nuke

        public ShockWave(Animation animation, int playerWhoShot, int type)
        {
            Animations = animation;
            PlayerWhoShot = playerWhoShot;
            Type = type;
        }

        /// <summary>
        /// Once a routine clears Animations.Active, later calls return at once, so a finished wave
        /// stays inert until it is discarded.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (Animations.Active)
            {
                if (Type == 0)
                {
                    UpdateRepulser(gameTime);
                }
                else if (Type == 1)
                {
                    UpdateDisruptor(gameTime);
                }
                else if (Type == 2)
                {
                    UpdateNukeShockwave(gameTime);
                }
            }
        }

        /// <summary>
        /// Grows by 0.02 and fades by 0.02 per call, so it lasts about 50 updates per unit of
        /// starting ColorMultiplier.
        /// </summary>
        private void UpdateNukeShockwave(GameTime gameTime)
        {
            Animations.Scale += 0.02f;
            Animations.ColorMultiplier -= 0.02f;
            Animations.Update(gameTime);


            // Used as a radius against centre distance: half the frame width (integer division)
            // times scale, e.g. FrameWidth 101 at Scale 1.5 gives 50 * 1.5 = 75.
            float coll_diameter = ((Animations.FrameWidth / 2) * Animations.Scale);

            foreach (Enemy enemy in EnemyManager.EnemyList)
            {
                if (Vector2.Distance(Animations.Position, enemy.Position) < coll_diameter)
                {
                    if (enemy.whoStunned != PlayerWhoShot)
                    {
                        // Points from the enemy toward the wave centre, scaled to length 30 times
                        // the enemy's WeightScaler before being passed to StunEnemy.
                        Vector2 stunVec = Animations.Position - enemy.Position;
                        stunVec.Normalize();
                        Vector2 newVec = stunVec * 30 * enemy.WeightScaler;

                        enemy.StunEnemy(PlayerWhoShot, newVec, 0);

                        float damage;
                        // The damage reported through the out parameter is not used here.
                        enemy.EnemyHit(1, -1, PlayerWhoShot, out damage);
                    }
                }
            }


            // The test runs after the hit checks, so the frame in which the wave fades out still
            // applies its effects.
            if (Animations.ColorMultiplier <= 0)
            {
                Animations.Active = false;
            }
        }

        /// <summary>
        /// Grows twice as fast as the nuke and fades three times as fast (0.06 per call), so its
        /// life is short and its reach builds quickly.
        /// </summary>
        private void UpdateDisruptor(GameTime gameTime)
        {
            Animations.Scale += 0.04f;
            Animations.ColorMultiplier -= 0.06f;
            Animations.Update(gameTime);

            float coll_diameter = ((Animations.FrameWidth / 2) * Animations.Scale);

            foreach (Enemy enemy in EnemyManager.EnemyList)
            {
                if (Vector2.Distance(Animations.Position, enemy.Position) < coll_diameter)
                {
                    if (enemy.whoStunned != PlayerWhoShot)
                    {
                        Vector2 stunVec = Animations.Position - enemy.Position;
                        stunVec.Normalize();
                        stunVec = stunVec * 5 * enemy.WeightScaler;

                        enemy.StunEnemy(PlayerWhoShot, stunVec, 1);

                        float damage;

                        // Type 0 enemies take 100. Other enemies take 3 scaled by player count,
                        // e.g. with 3 players and a bonus of 1: 3 * (1 + 2 * 1) = 9, while a
                        // single player always gives 3.
                        if (enemy.EnemyType == 0)
                        {
                            enemy.EnemyHit(100, -1, PlayerWhoShot, out damage);
                        }
                        else
                        {
                            enemy.EnemyHit(3 * (1 + (Options.NumberOfPlayers - 1) * Options.disruptorDamageBonusPercent), -1, PlayerWhoShot, out damage);
                        }
                    }
                }
            }


            // In co-op mode players are never pushed or hurt by a disruptor.
            if (!Options.CoopMode)
            {
                for (int i = 0; i < PlayerManager.PlayerList.Count; i++)
                {
                    Player checkedPlayer = PlayerManager.PlayerList[i];

                    if (checkedPlayer != null)
                    {
                        if (Vector2.Distance(Animations.Position, checkedPlayer.Position) < coll_diameter)
                        {
                            // Inactive or warping players and the shooter are left alone.
                            if (checkedPlayer.Active && !checkedPlayer.IsPlayerWarping)
                            {
                                if (checkedPlayer.PlayerIndex != PlayerWhoShot)
                                {
                                    Vector2 PushForceDirection = Animations.Position - checkedPlayer.Position;
                                    PushForceDirection.Normalize();

                                    // The negated direction points away from the centre, adding a
                                    // push of length 0.5 on each update in which the player stays
                                    // inside the radius.
                                    checkedPlayer.Velocity += -PushForceDirection * 5 * 0.1f;
                                    checkedPlayer.PlayerHit(0.3f, 1, PlayerWhoShot, new Vector2(0, 0));
                                }
                            }
                        }
                    }
                }
            }


            if (Animations.ColorMultiplier <= 0)
            {
                Animations.Active = false;
            }
        }

        /// <summary>
        /// Grows by 0.02 and fades by 0.03 per call. Only Type 0 enemies take damage; every other
        /// enemy is only stunned.
        /// </summary>
        private void UpdateRepulser(GameTime gameTime)
        {
            Animations.Scale += 0.02f;
            Animations.ColorMultiplier -= 0.03f;
            Animations.Update(gameTime);

            float coll_diameter = ((Animations.FrameWidth / 2) * Animations.Scale);

            foreach (Enemy enemy in EnemyManager.EnemyList)
            {
                if (Vector2.Distance(Animations.Position, enemy.Position) < coll_diameter)
                {
                    if (enemy.whoStunned != PlayerWhoShot)
                    {
                        // The vector from CalcRepulseVector points toward the wave centre, with
                        // length 30 times the enemy's weight.
                        enemy.StunEnemy(PlayerWhoShot, CalcRepulseVector(enemy.Position, enemy.WeightScaler), 0);

                        //to instantly kill a regular enemy ship, multiply damage by 100
                        if (enemy.EnemyType == 0)
                        {
                            float damage;
                            enemy.EnemyHit(100, -1, PlayerWhoShot, out damage);
                        }
                    }
                }


                // Deal with Warship Hardpoints
                if (enemy.EnemyType == 4 || enemy.EnemyType == 5)
                {
                    // Hardpoints of type 4 and 5 enemies are checked even when the enemy itself is
                    // out of range. Only non-null, detached hardpoints can be stunned.
                    foreach (Hardpoint currHardpoint in enemy.HardpointArray)
                    {
                        if (currHardpoint != null)
                        {
                            if (currHardpoint.isAttached == false)
                            {
                                if (Vector2.Distance(Animations.Position, currHardpoint.Position) < coll_diameter)
                                {
                                    if (currHardpoint.whoStunned != PlayerWhoShot)
                                    {
                                        currHardpoint.StunEnemy(PlayerWhoShot, CalcRepulseVector(currHardpoint.Position, currHardpoint.WeightScaler), 0);
                                    }
                                }
                            }

                        }
                    }
                }
            }

            // Co-op players are never pushed by a repulser.
            if (!Options.CoopMode) // FAILSAFE FOR COOP
            {
                for (int i = 0; i < PlayerManager.PlayerList.Count; i++)
                {
                    Player checkedPlayer = PlayerManager.PlayerList[i];

                    if (checkedPlayer != null)
                    {
                        if (checkedPlayer.Active && !checkedPlayer.IsPlayerWarping)
                        {
                            if (checkedPlayer.PlayerIndex != PlayerWhoShot)
                            {
                                if (Vector2.Distance(Animations.Position, checkedPlayer.Position) < coll_diameter)
                                {
                                    // Weight 1 and negation give an outward push of length 30 on
                                    // each update in which the player is inside the radius.
                                    checkedPlayer.Velocity += -CalcRepulseVector(checkedPlayer.Position, 1);
                                }
                            }
                        }
                    }
                }
            }

            if (Animations.ColorMultiplier <= 0)
            {
                Animations.Active = false;
            }
        }

        /// <summary>
        /// Returns the vector from the object to the wave centre with length 30 times the weight.
        /// For example, centre (100,100), object (100,140) and weight 2 give (0,-40), which
        /// normalises to (0,-1) and scales to (0,-60).
        /// </summary>
        private Vector2 CalcRepulseVector(Vector2 objectPosition,  float weightScaler )
        {
            Vector2 repulVector = Animations.Position - objectPosition;
            repulVector.Normalize();
            repulVector = repulVector * 30 * weightScaler;

            return repulVector;
        }

        public void Draw(SpriteBatch spritebatch)
        {
            Animations.Draw(spritebatch);
        }

    }
}
