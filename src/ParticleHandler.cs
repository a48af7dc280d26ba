using UnityEngine;

/// <summary>
/// Plays the particle effects by name
/// </summary>
public class ParticleHandler : MonoBehaviour {
    public GameObject[] particles;

    /// <summary>
    /// Places a copy of the effect with that name at the position
    /// </summary>
    public void PlayParticle(string particleName, Vector2 position) {
        foreach (GameObject particle in this.particles) {
            if (particle.name == particleName) {
                Instantiate(particle, position, Quaternion.Euler(0, 0, 0));
                return;
            }
        }
    }
}
