/*
 * Spawns particle prefabs for game events through GenerateParticle, selected by effect type. Most
 * effects appear at the given point with the prefab's own rotation. Pole hits keep the prefab's
 * height and are parented to the matching pole collider. Power-up particles take their prefab from
 * SuddenDeath's current power type. The bar hit effect ignores the point and appears in front of
 * the camera.
 */
using UnityEngine;

public class ParticleEffectManager : MonoBehaviour {
	public GameObject poleLeftCollider;
	public GameObject poleRightCollider;
	public static ParticleEffectManager instance;
	private InputManager _inputManager;
	public GameObject[] celeBrationParticle;
	public GameObject goalParticle;
	public GameObject poleLeftParticle;
	public GameObject poleRightParticle;
	public GameObject waveParticle;
	public GameObject barhittingparticle;
	public GameObject[] powerUpparticle;
	public Vector3 localPos;
	public Vector3 localScale;
	private void Start() {
		instance = this;
		_inputManager = GameObject.Find ("GameManager").GetComponent ("InputManager") as InputManager;
	}

	void Update() {
	}

	public void GenerateParticle(ParticleEffectType particleType, Vector3 geneRationPoint) {
		switch (particleType) {
		case ParticleEffectType.celebration:
			// Celebration ignores the point and spawns each of the first two prefabs twice at
			// their stored transforms, so the array needs at least two entries.
			Instantiate (celeBrationParticle[0]);
			Instantiate (celeBrationParticle[1]);
			Instantiate (celeBrationParticle[0]);
			Instantiate (celeBrationParticle[1]);
			break;

		case ParticleEffectType.Goal:
			Instantiate(goalParticle, geneRationPoint, goalParticle.transform.rotation);
			break;

		case ParticleEffectType.PoleHittingLeft:
			Vector3 poleLeftpos=new Vector3(geneRationPoint.x,this.poleLeftParticle.transform.position.y,geneRationPoint.z);
			GameObject leftParticle=Instantiate(this.poleLeftParticle,poleLeftpos,this.poleLeftParticle.transform.rotation)as GameObject;
			// Parenting makes the spark follow the pole collider if it moves.
			leftParticle.transform.parent=this.poleLeftCollider.transform;
			break;

		case ParticleEffectType.PoleHittingRight:
			Vector3 poleRightpos=new Vector3(geneRationPoint.x,this.poleRightParticle.transform.position.y,geneRationPoint.z);
			GameObject rightParticle=Instantiate(this.poleRightParticle,poleRightpos,this.poleRightParticle.transform.rotation)as GameObject;
			rightParticle.transform.parent=this.poleRightCollider.transform;
			break;

		case ParticleEffectType.waveParticle:
			Instantiate(waveParticle, geneRationPoint, waveParticle.transform.rotation);
			break;

		case ParticleEffectType.powerUpParticle:
			// Power-ups sit at a fixed height; x2, x3 and x4 pick entries 0, 1 and 2, and any
			// other power type spawns nothing.
			geneRationPoint.y=-18.53f;
			switch(SuddenDeath.instance.GetPowerType())
			{
				case SuddenDeath.PowerType.x2:
				Instantiate(powerUpparticle[0],geneRationPoint,powerUpparticle[0].transform.rotation);
				break;
				case SuddenDeath.PowerType.x3:
					Instantiate(powerUpparticle[1],geneRationPoint,powerUpparticle[1].transform.rotation);
				break;
				case SuddenDeath.PowerType.x4:
					Instantiate(powerUpparticle[2],geneRationPoint,powerUpparticle[2].transform.rotation);
				break;
			}
			break;
			
		case ParticleEffectType.barHittingEffect:
			print ("barhitting");
			Vector3 particlePos=this._inputManager.GetCameraref().transform.position;
			Vector3 cameraForward=this._inputManager.GetCameraref().transform.forward;

			// The effect goes 5 units ahead along the camera's facing and 2 units up.
			particlePos+=5.0f*cameraForward;
			particlePos.y+=2.0f;

			Instantiate(barhittingparticle,particlePos,barhittingparticle.transform.rotation);
			break;
		
		}
	}
}
