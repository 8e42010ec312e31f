/*
 * Drops meteors on the colony. Unless the planet has no meteor risk, a timer spawns one meteor
 * every mMeteorFrequency seconds. Each update, any meteor at or below ground height damages the
 * constructions where its path met the ground and is destroyed. Every spawn takes its randomness
 * from the first seed in a queue of pre-generated seeds, then drops that seed and tops the queue
 * back up. Only that queue is saved and loaded. A spawned meteor may be given to a laser module as
 * its target for interception.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
    public class MeteorManager : Singleton<MeteorManager>
    {
        public MeteorManager()
        {
            mSeeds = new List<int>();
            mMeteors = new List<GameObject>();
            mSeedRandom = new System.Random();
            // Meteors fall half as often on low-risk planets.
            mMeteorFrequency = MeteorFrequency;
            if (PlanetManager.getCurrentPlanet().getMeteorRisk() == MeteorRisk.Low)
            {
                // With the 5-second base interval, low-risk planets get a meteor every 10 seconds.
                mMeteorFrequency *= 2.0f;
            }
            // Fills the queue to CachedSeeds entries so that the first spawn has a seed at
            // mSeeds[0].
            generateSeeds();
        }

        public void update(float timeStep)
        {
            if (PlanetManager.getCurrentPlanet().getMeteorRisk() != MeteorRisk.None)
            {
                mTime += timeStep;
                // The timer is reset only inside spawnMeteor, so one meteor spawns per interval.
                if (mTime > mMeteorFrequency)
                {
                    spawnMeteor();
                }
            }

            // A meteor that reached the ground has hit it.
            foreach (GameObject meteor in mMeteors.ToArray())
            {
                if (meteor.transform.position.y <= 0.0f)
                {
                    impact(meteor);
                }
            }
        }

        /// <summary>
        /// The constructions the meteor fell on (within their radius of the point where its path
        /// met the ground) are damaged, and the player is told of each.
        /// </summary>
        private void impact(GameObject meteor)
        {
            Vector3 velocity = meteor.GetComponent<Rigidbody>().velocity;
            // Steps back along the velocity to the point where the path crossed y = 0. For a
            // meteor at y = -2 with velocity y = -100, the factor is 0.02, which moves the point 2
            // units back up to the ground.
            Vector3 position = meteor.transform.position - velocity * (meteor.transform.position.y / velocity.y);
            foreach (Construction construction in Construction.getConstructions().ToArray())
            {
                Vector3 offset = construction.getPosition() - position;
                // Distance is measured on the ground plane only, so the height difference is
                // ignored.
                offset.y = 0.0f;
                // The meteor must land strictly inside the radius: a construction of radius 10 is
                // hit at 9.9 units but not at 10.
                if (offset.magnitude < construction.getRadius())
                {
                    // Every construction in range takes the same 0.5 damage, whatever its distance
                    // from the impact point.
                    construction.damage(ImpactDamage);
                    MessageLog.getInstance().addMessage(new Message(StringList.get("message_meteor_impact", construction.getName()), ResourceList.StaticIcons.Meteor, construction, Message.FlagWarning));
                }
            }
            remove(meteor);
        }

        public void spawnMeteor(Vector3 target = new Vector3())
        {
			// Seeded from the front of the queue, so the meteors after a loaded save repeat the
			// same draws. The queue must hold at least one seed.
			System.Random random = new System.Random( mSeeds[0] );

			mIndex++;

            GameObject []prefabMeteors = ResourceList.getInstance().PrefabMeteors;
            GameObject meteor = GameObject.Instantiate(prefabMeteors[ random.Next( 0, prefabMeteors.Length )]);
			Vector3 center = Singleton<TerrainGenerator>.getInstance().getCenter();
			
            meteor.setLayerRecursive(9 );

			float scale = Util.range( random , 0.75f, 1.25f );

            meteor.transform.localScale = new Vector3(scale, scale, scale );
            meteor.name = "Meteor " + mIndex;

            Rigidbody rigidbody = meteor.GetComponent<Rigidbody>();
            // A zero target means a random drop within MeteorRadius of the terrain centre, 200
            // units up, falling at 80 to 100 units per second with up to 100 sideways. Any other
            // target starts within 200 units of it, horizontally, and heads straight at it. A
            // target exactly at the origin therefore counts as no target.
            if (target == new Vector3())
            {
                meteor.transform.position = center + new Vector3( Util.range(random, -MeteorRadius, +MeteorRadius), 200.0f, Util.range(random, -MeteorRadius, +MeteorRadius));
                rigidbody.velocity = new Vector3( Util.range(random, -100.0f, 100.0f), -Util.range(random, 80.0f, 100.0f), Util.range(random, -100.0f, 100.0f));
            }
            else
            {
                meteor.transform.position = target + new Vector3( Util.range(random, -200.0f, 200.0f), 200.0f, Util.range(random, -200.0f, 200.0f));
                rigidbody.velocity = (target - rigidbody.position).normalized * Util.range(random, 80.0f, 100.0f);
            }
            rigidbody.angularVelocity = new Vector3( Util.range(random, -10.0f, 10.0f), Util.range(random, -10.0f, 10.0f), Util.range(random, -10.0f, 10.0f));
            // Orients the meteor with its forward axis opposite to its direction of travel.
            meteor.transform.localRotation = Quaternion.LookRotation(-rigidbody.velocity.normalized);

            // Draws a value from 0 to 1 and compares it with the colony's interception chance, or
            // forces an attempt through the debug switch. findLaser is given the meteor's start
            // position and may return null, in which case nothing intercepts.
            if (Util.range( random , 0.0f, 1.0f) <= Colony.getInstance().getDisasterInterceptionChance() || DebugManager.getInstance().is100PercentInterceptionChance())
            {
                Module laser = Module.findLaser(meteor.transform.position);
                if (laser != null )
                {
                    laser.setTargetMeteor(meteor);
                }
            }

            // Resets the timer whether the spawn came from update or from a direct call with a
            // target.
            mTime = 0.0f;
            
            // Drops the used seed and refills the queue back to CachedSeeds entries.
            mSeeds.RemoveAt( 0 );
            generateSeeds();

            mMeteors.Add( meteor );
		}

        public void remove(GameObject meteor)
        {
            mMeteors.Remove(meteor);
            GameObject.Destroy(meteor);
        }

        public void serialize(XmlNode rootNode, string name)
        {
            XmlNode meteorsNode = Serialization.createNode(rootNode, name);

            // Only the seed queue is written; meteors in flight and the spawn timer are not.
            Serialization.serializeList(meteorsNode, "seeds", mSeeds);
        }

        public void deserialize(XmlNode node)
        {
            if( node != null && node[ "seeds" ] != null )
            {
                // Replaces the queue with the saved list as it is. Without a seeds node, the
                // generated queue is kept.
                mSeeds = Serialization.deserializeList<int>(node["seeds"]);
            }
        }

        public override void destroy()
        {
			foreach (GameObject meteor in mMeteors)
			{
                GameObject.Destroy(meteor);
            }
            base.destroy();
        }

        private void generateSeeds()
        {
            while( mSeeds.Count < CachedSeeds )
            {
                mSeeds.Add(mSeedRandom.Next());
            }
        }

		private const float MeteorFrequency = 5.0f;
		private const float MeteorRadius = 700.0f;
		private const float ImpactDamage = 0.5f;
        private const int CachedSeeds = 30;

        private List<int> mSeeds;
        private List<GameObject> mMeteors;
        private System.Random mSeedRandom;
        private float mTime;
        private int mIndex;
        private float mMeteorFrequency;
    }
}
