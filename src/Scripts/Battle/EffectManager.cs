/*
 * Forwards hit and finish effects to effect managers on the same GameObject. Six private
 * properties each fetch their component with GetComponent on first use and cache it.
 * GenerateEffects fires the bam, ring, debris and sfx effects for a hit. GenerateFinishEffects
 * fires the ring, the finishing debris, the coins and a second sfx. Every component a call uses
 * must be present, or that call throws a null reference.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    private EffectBamManager mBamManager;
    private EffectRingManager mRingManager;
    private EffectDebrisManager mDebrisManager;
    private EffectCoinManager mCoinManager;
    private EffectSfx01Manager mSfx01Manager;
    private EffectSfx02Manager mSfx02Manager;


    public EffectManager () { }

    //=================================================================

    private EffectBamManager bamManager
    {
        get
        {
            // Unity's overloaded == also treats a destroyed component as null, so a removed
            // manager is looked up again.
            if (mBamManager == null)
            {
                mBamManager = GetComponent<EffectBamManager>();
            }


            return mBamManager;
        }
    }


    private EffectRingManager ringManager
    {
        get
        {

            if (mRingManager == null)
            {
                mRingManager = GetComponent<EffectRingManager>();
            }


            return mRingManager;
        }
    }

    private EffectDebrisManager debrisManager
    {
        get
        {

            if (mDebrisManager == null)
            {
                mDebrisManager = GetComponent<EffectDebrisManager>();
            }


            return mDebrisManager;
        }
    }

    private EffectCoinManager coinManager
    {

        get
        {

            if (mCoinManager == null)
            {
                mCoinManager = GetComponent<EffectCoinManager>();
            }


            return mCoinManager;
        }
    }

    private EffectSfx01Manager sfx01Manager
    {
        get
        {
            if (mSfx01Manager == null)
            {
                mSfx01Manager = GetComponent<EffectSfx01Manager>();
            }


            return mSfx01Manager;
        }
    }

    private EffectSfx02Manager sfx02Manager
    {
        get
        {
            if (mSfx02Manager == null)
            {
                mSfx02Manager = GetComponent<EffectSfx02Manager>();
            }


            return mSfx02Manager;
        }
    }

    //=================================================================

    public void GenerateEffects(Vector3 position, bool flip, bool isCritical)
    {

        // The critical flag swaps the sprite in both the bam and the ring effect.
        bamManager.GenerateRing(position, isCritical);
        ringManager.GenerateRing(position, isCritical);

        debrisManager.GenerateDebris(position, flip);

        // The sfx is placed half a unit left of and one unit above the hit point.
        sfx01Manager.GenerateSfx(position + new Vector3(-0.5f, 1f, 0f), isCritical);
    }

    //=======================

    public void GenerateFinishEffects(Vector3 position, bool flip, bool isBoss)
    {

        // The ring is non-critical here through the parameter default.
        ringManager.GenerateRing(position);

        // This leaves the shared debris gravity at 0.1 until the next GenerateEffects call resets
        // it.
        debrisManager.GenerateFinishDebris(position, flip);
        coinManager.GenerateCoin(position, flip, isBoss);

        sfx02Manager.GenerateSfx(position);
    }
}
