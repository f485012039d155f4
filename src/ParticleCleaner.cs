/*
 * Destroys its own GameObject once its particle system has no live particles.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class ParticleCleaner : MonoBehaviour {
	
	private ParticleSystem particleRef;
	
	void Awake() {
		particleRef = GetComponent<ParticleSystem>();
	}
	
	void Update() {
		if(!particleRef.IsAlive()) {
			Destroy(this.gameObject);
		}
	}
}
