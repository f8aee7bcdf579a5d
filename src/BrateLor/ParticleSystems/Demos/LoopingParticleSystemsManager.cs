/*
 * Demo particle manager that shows one looping effect at a time. It activates the first particle
 * system of the current prefab group on Start and on each Next or Previous. GetParticleCount sums
 * the live particles over every system in the current group.
 */
using UnityEngine;

namespace BrateLor.ParticleSystems.Demos
{
    public class LoopingParticleSystemsManager : ParticleManager
    {
        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Start()
        {
            base.Start();

            particlePrefabs[currentParticlePrefabIndex][0].gameObject.SetActive(true);
        }

        public override void Next()
        {
            // Deactivation runs before base.Next so it hits the entry indexed before the base
            // call. Activation runs afterward so it hits the entry indexed after it.
            particlePrefabs[currentParticlePrefabIndex][0].gameObject.SetActive(false);

            base.Next();

            particlePrefabs[currentParticlePrefabIndex][0].gameObject.SetActive(true);
        }

        public override void Previous()
        {
            // Same ordering as Next: hide the current entry, let the base move, then show the
            // entry now indexed.
            particlePrefabs[currentParticlePrefabIndex][0].gameObject.SetActive(false);

            base.Previous();

            particlePrefabs[currentParticlePrefabIndex][0].gameObject.SetActive(true);
        }

        protected override void Update()
        {
            base.Update();
        }

        public override int GetParticleCount()
        {
            int particleCount = 0;

            // Counts every system in the group, not only the first element that gets activated.
            foreach (ParticleSystem ps in particlePrefabs[currentParticlePrefabIndex])
                particleCount += ps.particleCount;

            return particleCount;
        }
    }
}
