/*
 * Builds randomized debris bursts. Each call instantiates a DebrisEmitter at the position, rolls a
 * sprite, offset, velocity and spin for each piece, writes the static emitter gravity, and passes
 * the arrays to EmitDebris. GenerateDebris uses the Inspector ranges for each hit, while
 * GenerateFinishDebris makes a fixed 20-piece burst with its own spread and low gravity. Both
 * destroy the emitter after three seconds.
 */
using System;
using UnityEngine;

public class EffectDebrisManager : MonoBehaviour {
	public GameObject DebrisEmitter;

	[Range(-3f, 3f)][SerializeField]
	private float MinPx;
	[Range(-3f, 3f)][SerializeField]
	private float MinPy;
	[Range(1,20)][SerializeField]
	private int MinCount = 3;
	[Range(1,20)][SerializeField]
	private int MaxCount = 6;
	[Range(-3f, 3f)][SerializeField]
	private float MaxPx = 1f;
	[Range(-3f, 3f)][SerializeField]
	private float MaxPy = 1f;
	
	
	[Range(0f, 20f)][SerializeField]
	private float MinVx = 1f;
	[Range(0f, 20f)][SerializeField]
	private float MaxVx = 3f;
	[Range(0f, 20f)][SerializeField]
	private float MinVy = 1f;
	[Range(0f, 20f)][SerializeField]
	private float MaxVy = 3f;

	[Range(0f, 720f)][SerializeField]
	private float MinAngle = 90f;
	[Range(0f, 720f)][SerializeField]
	private float MaxAngle = 180f;

	[Range(-2f, 2f)][SerializeField]
	private float gravity = 1f;

	[SerializeField]
	private Sprite[] SpriteDebris = new Sprite[13];
	
	public EffectDebrisManager(){}

	public void GenerateDebris(Vector3 position, bool flip) {
		GameObject emitter = (GameObject) Instantiate(DebrisEmitter, position, Quaternion.identity);

		// The int Range excludes its upper bound, hence MaxCount + 1, so the defaults 3 and 6 give
		// 3 to 6 pieces. When MinCount is not below MaxCount, exactly MinCount pieces are made.
		int nNumOfDebrisPilesPerDestroy = UnityEngine.Random.Range(MinCount, MinCount < MaxCount ? MaxCount + 1 : MinCount + 1);
		Vector3[] offset        = new Vector3[nNumOfDebrisPilesPerDestroy];
		Vector2[] velocity      = new Vector2[nNumOfDebrisPilesPerDestroy];
		float[] angularVelocity = new float[nNumOfDebrisPilesPerDestroy];
		Sprite[] spriteList     = new Sprite[nNumOfDebrisPilesPerDestroy];
		
		// This gravity is static, so the value also applies to emitters spawned later until the
		// next write; GenerateFinishDebris sets it to 0.1.
		EffectDebrisEmitter.gravity = gravity;
		
		for (int i = 0; i < nNumOfDebrisPilesPerDestroy; i++)
		{
			// SpriteDebris needs at least one entry, since with an empty array index 0 is out of
			// range.
			int spriteType = UnityEngine.Random.Range(0, SpriteDebris.Length);
			spriteList[i] = SpriteDebris[spriteType];
			
			// Each float range collapses to its minimum when the minimum is not below the maximum.
			float px = UnityEngine.Random.Range(MinPx, MinPx < MaxPx ? MaxPx : MinPx);
			float py = UnityEngine.Random.Range(MinPy, MinPy < MaxPy ? MaxPy : MinPy);
			float vx = UnityEngine.Random.Range(MinVx, MinVx < MaxVx ? MaxVx : MinVx);
			float vy = UnityEngine.Random.Range(MinVy, MinVy < MaxVy ? MaxVy : MinVy);
			float va = UnityEngine.Random.Range(MinAngle, MinAngle < MaxAngle ? MaxAngle : MinAngle);
			
			// Flip mirrors the burst horizontally and reverses the spin. After the negations
			// below, unflipped pieces get offset x = -px and velocity x = -vx, and flipped pieces
			// get +px and +vx. With px 0.5 and vx 2 that is -0.5 and -2 against 0.5 and 2.
			if (flip == true)
			{
				va = -va;
				vx = -vx;
				px = -px;
			}
			
			offset[i]          = new Vector3(-px, py, 0f);
			velocity[i]        = new Vector2(-vx, vy);
			angularVelocity[i] = va;
		}

		emitter.GetComponent<EffectDebrisEmitter>().EmitDebris(nNumOfDebrisPilesPerDestroy, offset, velocity, angularVelocity, spriteList);

		// The debris are children of the emitter, so destroying it after 3 seconds removes them
		// too.
		GameObject.Destroy(emitter, 3f);
	}

	public void GenerateFinishDebris(Vector3 position, bool flip) {
		GameObject emitter = (GameObject) Instantiate(DebrisEmitter, position, Quaternion.identity);
		
		// This local count shadows the MaxCount field.
		int MaxCount        = 20;
		Vector3[] offset        = new Vector3[MaxCount];
		Vector2[] velocity      = new Vector2[MaxCount];
		float[] angularVelocity = new float[MaxCount];
		Sprite[] spriteList     = new Sprite[MaxCount];
		
		EffectDebrisEmitter.gravity = 0.1f;
		
		float MinPx_ = -1.5f ;
		float MaxPx_ =   1f;
		float MinPy_ = -1f;
		float MaxPy_ =  1.5f;
		
		for (int i = 0; i < MaxCount; i++)
		{
			int spriteType = UnityEngine.Random.Range(0, SpriteDebris.Length);
			spriteList[i] = SpriteDebris[spriteType];
			
			// The doubled spread covers x from -3 to 2 and y from -2 to 3 before the flip.
			float px = UnityEngine.Random.Range(MinPx_, MinPx_ < MaxPx_ ? MaxPx_ : MinPx_) * 2f;
			float py = UnityEngine.Random.Range(MinPy_, MinPy_ < MaxPy_ ? MaxPy_ : MinPy_) * 2f;
			float vx = UnityEngine.Random.Range(MinVx, MinVx < MaxVx ? MaxVx : MinVx);
			// With the default vertical range of 1 to 3 this gives -0.7 to 0.9, so pieces start
			// slower and some fall at once.
			float vy = UnityEngine.Random.Range(MinVy, MinVy < MaxVy ? MaxVy : MinVy) * .8f - 1.5f;
			float va = UnityEngine.Random.Range(MinAngle, MinAngle < MaxAngle ? MaxAngle : MinAngle);
			
			if (flip == true)
			{
				va = -va;
				vx = -vx;
				px = -px;
			}
			
			offset[i]          = new Vector3(-px, py, 0f);
			velocity[i]        = new Vector2(-vx, vy);
			angularVelocity[i] = va;
		}
		
		emitter.GetComponent<EffectDebrisEmitter>().EmitDebris(MaxCount, offset, velocity, angularVelocity, spriteList);
		
		GameObject.Destroy(emitter, 3f);
	}
}
