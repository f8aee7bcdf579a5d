// Stand-in for the BrateLor particle pack's demo base class (BrateLor.ParticleSystems.Demos):
// one entry of particle systems per child, one effect chosen at a time.
using System.Collections.Generic;
using UnityEngine;

namespace BrateLor.ParticleSystems.Demos
{
    public class ParticleManager : MonoBehaviour
    {
        public List<ParticleSystem[]> particlePrefabs;
        public int currentParticlePrefabIndex;

        protected virtual void Awake()
        {
            particlePrefabs = new List<ParticleSystem[]>();
            for (int i = 0; i < transform.childCount; i++)
            {
                var systems = transform.GetChild(i).gameObject.GetComponentsInChildren<ParticleSystem>(true);
                if (systems.Length > 0)
                {
                    particlePrefabs.Add(systems);
                }
            }

            foreach (var entry in particlePrefabs)
            {
                entry[0].gameObject.SetActive(false);
            }
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
        }

        public virtual void Next()
        {
            currentParticlePrefabIndex = (currentParticlePrefabIndex + 1) % particlePrefabs.Count;
        }

        public virtual void Previous()
        {
            currentParticlePrefabIndex = (currentParticlePrefabIndex - 1 + particlePrefabs.Count) % particlePrefabs.Count;
        }

        public virtual int GetParticleCount()
        {
            return particlePrefabs[currentParticlePrefabIndex][0].particleCount;
        }
    }
}
