// PediaManager: the pages of the Pedia, the encyclopedia that achievements unlock.
using System.Collections.Generic;

namespace World_Destroyers
{
    /// <summary>
    /// Holds the Pedia pages. Page i is drawn with the texture Textures/Pedia/Pedia + i
    /// (three digits) and unlocked by the achievement UnlockValues.PediaPageUnlockArray[i].
    /// </summary>
    static class PediaManager
    {
        /// <summary>
        /// One Pedia page.
        /// </summary>
        public class PediaPage
        {
            /// <summary>
            /// The page's position in PediaList, set from the loop index in InitializePedia, and
            /// also its index into UnlockValues.PediaPageUnlockArray. It is private and read-only,
            /// so a page cannot be moved to another slot once it is built.
            /// </summary>
            readonly int pageNumber;

            /// <summary>
            /// The title shown for the page, from column 0 of its row in InitializePedia; pages 0
            /// and 1 both read Machine Gun.
            /// </summary>
            public string PediaName { get; }
            /// <summary>
            /// The body text, from column 1 of the row. None of the texts contains a line break, so
            /// each is one long paragraph.
            /// </summary>
            public string PediaText { get; }

            /// <summary>
            /// True once the page's achievement is earned. It is read from the achievements each
            /// time, so an achievement earned during play shows at once.
            /// </summary>
            public bool PediaUnlocked
            {
                // Each read costs two null checks and two lookups. Nothing is stored on the page,
                // so a PediaPage has no state to reset when achievements are reloaded.
                get
                {
                    // Either table may not exist yet, for example when the Pedia is built before
                    // the achievements or the unlock values are loaded. The page then reads as
                    // locked instead of throwing.
                    if (UnlockValues.PediaPageUnlockArray == null || AchievementManager.AchievementList == null)
                    {
                        // Reporting locked here means a screen that reads the page before those
                        // tables exist shows it hidden rather than failing.
                        return false;
                    }
                    // This is a two-step lookup: the page number picks an achievement index, and
                    // that index picks the achievement. For page 5 (Plasma Cannon), the value in
                    // PediaPageUnlockArray[5] is the position in AchievementList that is checked.
                    // The unlock array needs an entry for every page number up to 42, and each
                    // entry must be a valid index into AchievementList, or this line throws.
                    Achievement achievement = AchievementManager.AchievementList[UnlockValues.PediaPageUnlockArray[pageNumber]];
                    // A null slot in the achievement list also reads as locked. Only an
                    // achievement whose isAcheived flag is set unlocks the page.
                    return achievement != null && achievement.isAcheived;
                }
            }

            /// <summary>
            /// Stores the three values without checking them. A pageNumber outside the unlock array
            /// only shows up when PediaUnlocked is read.
            /// </summary>
            public PediaPage(int pageNumber, string name, string text)
            {
                // Outside code never sees this number directly; it reaches the lock state only
                // through PediaUnlocked.
                this.pageNumber = pageNumber;
                PediaName = name;
                PediaText = text;
            }
        }

        /// <summary>
        /// Pages 0 to 42. Page 0 repeats page 1, as its texture slot does (PediaMenuScreen loads
        /// Pedia001 into both).
        /// </summary>
        public static List<PediaPage> PediaList = new List<PediaPage>();

        /// <summary>
        /// The order in which left and right walk the pages: weapons, ship systems, rocks and
        /// enemies, then places and people. Page 0 is left out, since it repeats page 1.
        /// </summary>
        public static List<int> PediaListOrder = new List<int>();

        /// <summary>
        /// Builds the page list and the walk order. Calling it again rebuilds both.
        /// </summary>
        public static void InitializePedia()
        {
            // Both lists are cleared rather than replaced, so they stay the same list objects.
            // Anything that already holds a reference to PediaList or PediaListOrder sees the
            // rebuilt contents.
            PediaList.Clear();
            // Without this clear, a second call would append 42 more entries, and left and right
            // would walk every page twice.
            PediaListOrder.Clear();

            // The game ships no Pedia text, so these pages are written from the
            // briefings, tips and weapon behaviour found in the rest of the game.
            string[,] pages =
            {
                { "Machine Gun", "The standard primary weapon of every Daedalus ship. Each pull of the trigger fires a pair of rounds, one from each side of the nose. It is reliable against rocks and light fighters, and yellow MG crates keep it stocked." },
                { "Machine Gun", "The standard primary weapon of every Daedalus ship. Each pull of the trigger fires a pair of rounds, one from each side of the nose. It is reliable against rocks and light fighters, and yellow MG crates keep it stocked." },
                { "Gatling Gun", "A gun that fires much more rapidly than the Machine Gun, one round at a time. The price is that it chews through ammunition much faster, so pick up yellow GG crates to stay stocked. Use it when an area must be cleared in a hurry." },
                { "Spread Gun", "A high damage gun that throws a fan of five rounds with every shot. It is perfectly suited for taking down rocks, especially the huge ones. Yellow SG crates carry more shells." },
                { "Laser Gun", "Designed after the fall of Mars to drain the shields of the World Destroyers. Each beam does five times the damage of a Machine Gun round. Additional charge for the Laser comes in blue L crates." },
                { "Plasma Cannon", "Built from harnessed alien technology. Hold down the primary trigger to charge the shot one step at a time, up to ten steps, and release it to fire. A charged shot rips right through smaller rocks and fighters and does significant damage to Destroyers and their shields. Every charging step spends ammunition." },
                { "Disruptor", "An energy weapon whose shot bursts into a distortion wave where it stops. The wave destroys all small rocks in a big area and damages and stuns everything else. More come in blue D crates. The engineers are still very sorry about what it did to the other systems." },
                { "Missile", "The basic missile, launched with the left trigger. It flies fast and straight, correcting only slightly toward targets ahead of it. Missile ammunition is limited, and each red M crate holds five." },
                { "Homing Missile", "A missile with enemy-homing capabilities, much more effective against the small alien craft. It turns hard toward any enemy in a wide cone ahead of it. A red H crate holds five more." },
                { "Swarm Missile", "Five homing missiles combined into one package. After a short flight it splits into five minis that fan out and hunt down their own targets. Give it some space: if it is hit before it deploys, the whole swarm is lost. Red S crates replenish it." },
                { "Bomb-Bot", "Packs four times the power of a missile and acts as a mine, tracking and moving toward enemies that get within range. Lay them in the path of a Destroyer. Green BB crates carry more." },
                { "Mag-Mine", "Developed by studying the enemy mines. Its magnetic field drags it toward nearby enemies, so it can chase down a target that a Bomb-Bot would only wait for. Green MM crates carry more." },
                { "Turret", "A defence turret dropped like a mine. Once deployed it turns toward the nearest enemy and fires on its own for about thirty seconds. It does a lot of damage over time, so make sure to use it." },
                { "Nuke Missile", "Made by the engineers from analysed enemy warheads. It is slow to get going, but its blast is the largest of any ship weapon and throws everything around it back. Aim it at a Destroyer and don't waste it on fighters or rocks." },
                { "Death Flower", "Just launch it and it takes care of the rest: it opens into a burst of 30 missiles that seek out everything nearby. No Destroyer can stand that kind of firepower for long. Like the Swarm, it is rendered ineffective if hit before deploying." },
                { "Vortex Bomb", "A few seconds after launch the bomb creates a localized black hole that pulls in and damages everything nearby for several seconds. Use it to pin enemy bases down and make them stationary targets. On the harder settings it can hurt its owner too." },
                { "Energy Shield", "Raise the shield when in danger. It takes damage before the hull and regenerates while it is off, while the hull can only be repaired with white crates. Enemy lasers do only half damage against it." },
                { "Repulsor", "Sends out a powerful wave that destroys all nearby small rocks and pushes away anything else. It takes eight seconds to recharge, so save it for when you are surrounded or warp in at a bad spot." },
                { "Auto-Turret", "A turret of our own mounted on the ship, which fires at nearby enemies by itself. Switch it on and let it take care of itself, but it will shut down for a while if it overheats." },
                { "Warp", "A fast-charging warp module. Press in the left stick, aim the jump with it and leap clear of danger. It recharges in ten seconds." },
                { "Supply Crates", "Lettered crates carry ammunition for the weapon they are named after, coloured by family: yellow guns, blue lasers, red missiles, green bots and purple supers. White crates repair the hull or restore the shields. The fewer crates there are on screen, the quicker more will appear." },
                { "Rocks", "Asteroids guided toward Earth by the aliens. They come in small, medium, large and huge sizes, and bigger rocks break apart into smaller ones. Enemies and rocks never harm each other, but both will harm you." },
                { "Huge Rocks", "The biggest rocks the enemy sends. They take a pounding before they break up, and fill the area with debris when they do. The Spread Gun is the tool for the job." },
                { "Hunter-Seekers", "Drones hidden inside rocks. They burst out when the rock is destroyed and home in on the nearest ship. They do serious damage if they collide with you, so keep an eye out after destroying large rocks." },
                { "Fighters", "The small, fast purple craft of the alien fleet. They attack one target at a time, arrive in squads, and take full advantage of the wrap-around screen." },
                { "Elite Fighters", "Red fighters with more health and firepower than the purple ones. They fire twice as often, and they're faster, too. Scrap them quickly before they gang up on you." },
                { "UFOs", "Heavily armoured saucers that warp in, drift slowly and fire large energy bolts at the nearest ship. Heavy weapons or a charged Plasma shot bring them down fastest." },
                { "Enemy Mines", "Alien mines left in the wake of battle. They follow the nearest ship, so a pilot can lure them into a safe zone where they can be disarmed and studied." },
                { "World Destroyers", "Fortified asteroid bases that the aliens send toward Earth, named for their clear goal of wiping it out. Each carries attachments around its core. Breaking an attachment off does damage to the Destroyer itself and severely weakens the core." },
                { "Hardpoints", "The attachments fixed around a Destroyer: gun turrets, lock-on missile launchers, beam cannons, hangars and shield projectors. A hardpoint that is broken off drifts away spinning until it is destroyed." },
                { "Hangars", "An attachment that manufactures enemy fighters and launches them into battle. Some even make the mines that hide in rocks. Taking a hangar out cuts down the number of fighters patrolling the area." },
                { "Shield Attachments", "A shield projector that protects a Destroyer until it is drained. The Laser Gun was designed to take these down." },
                { "Rock Rockets", "Large rockets launched by Destroyers. Shoot one down before its purple glow gets too big: it acts as a transporter beacon for their huge rocks." },
                { "Destroyer Nukes", "Nuclear warheads launched by the later Destroyers. One hit severely damages a ship, and on the harder settings no amount of shielding will help, so shoot them down or stay well clear." },
                { "Beam Cannon", "A massive beam weapon mounted on some Destroyers. When you see the red glow of it charging, escape the line of fire immediately." },
                { "Elite Destroyers", "The most dangerous Destroyers of all, armed with the best attachments the aliens have. They formed the last line of defence before the Mothership." },
                { "The Mothership", "A monstrosity at the heart of the alien fleet. If it warped to another solar system it would build up a new army and return for revenge, so it had to be destroyed once and for all." },
                { "Earth", "Home. Every mission of the campaign is fought to keep the rocks and the Destroyers away from it. If the Destroyers got close enough, their gravity alone would throw the planet into turmoil." },
                { "Mars", "Destroyed entirely by shielded World Destroyers before anyone could retaliate. It will never be colonized or studied now, and its rubble still floats across the race courses." },
                { "Admiral Stryker", "The commander of the Daedalus squads and the voice of the mission briefings. Stern with pilots who waste ships, and proud of the ones who keep their losses low." },
                { "Dr. Zimmerman", "Head of the engineering team. His team turns captured alien technology into new weapons and ship systems, and apologizes every time one of them breaks everything else." },
                { "Corkins", "The Daedalus pilot at the centre of the campaign. An impulsive flying style and a strong showing in the battle simulator earned Corkins a new ship and every mission that followed." },
                { "The Racer", "The fastest pilot this side of... nobody has ever heard the end of that sentence. Always ready to ask WANNA RACE?, and always crashing before the race can start." }
            };

            // GetLength(0) is the number of rows, 43 here, so pages 0 to 42 are built. Column 0 of
            // a row is the title and column 1 is the text. Row position is the page number, and
            // with it the texture (row 42 goes with Pedia042) and the unlocking achievement.
            // Inserting or reordering rows therefore changes which image and which achievement
            // each title gets.
            for (int i = 0; i < pages.GetLength(0); i++)
            {
                // The loop index is passed as pageNumber, which keeps PediaList[i] holding page
                // number i; PediaUnlocked depends on that match.
                PediaList.Add(new PediaPage(i, pages[i, 0], pages[i, 1]));
            }

            // This loop runs after PediaList is filled and reads its Count. With 43 pages it adds
            // 1 to 42, which is 42 entries in plain ascending order, so the walk order is the row
            // order without page 0. An empty page list adds nothing.
            for (int i = 1; i < PediaList.Count; i++)
            {
                // Each entry is a page number, not a position in this list. With the current
                // filling, PediaListOrder[k] holds page k + 1.
                PediaListOrder.Add(i);
            }
        }
    }
}
