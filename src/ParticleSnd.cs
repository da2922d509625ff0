/*
 * Plays the storm sound on any frame where the particle system holds more particles than the frame
 * before; falling counts do nothing.
 */
using UnityEngine;

public class ParticleSnd : MonoBehaviour {

	private int numberOfParticles = 0;

	private ParticleSystem particle;

	void Awake(){
		particle = GetComponent<ParticleSystem>();
	}

	void Update () {
		
		int particleCount = particle.particleCount;
		if (particleCount < numberOfParticles) {
			//kill
		}else if (particleCount > numberOfParticles) {
			SndManager.Instance.PlayStorm();			
		}
		
		numberOfParticles = particleCount;
	}
}
