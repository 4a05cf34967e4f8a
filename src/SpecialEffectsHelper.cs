/*
 * Spawns a copy of an effect prefab and schedules that copy for destruction effectTime seconds
 * later, so effects remove themselves. Hit, skill and sword effects go at a target's position with
 * no rotation; dust takes a given position and rotation. The random variants pick uniformly from
 * their arrays.
 */
using UnityEngine;

/// <summary>
/// Puts a short-lived effect at a target: a random hit effect, a random skill hit effect, the sword
/// skill's effect, or dust.
/// </summary>
public class SpecialEffectsHelper : MonoBehaviour
{
    public static SpecialEffectsHelper Instance;
    public GameObject[] hitEffects;
    public GameObject[] skillEffects;
    public GameObject swordSkillEffect;
    public GameObject dustEffect;
    public float effectTime = 0.5f;

    void Awake()
    {
        Instance = this;
    }

    void MakeEffect(GameObject effect, Vector3 position, Quaternion rotation)
    {
        // Only the spawned copy is destroyed, never the prefab in the array; with effectTime 0.5
        // it goes half a second after it appears.
        Destroy(Instantiate(effect, position, rotation), effectTime);
    }

    public void GenRandomEffect(GameObject target)
    {
        MakeEffect(hitEffects[Random.Range(0, hitEffects.Length)], target.transform.position, Quaternion.identity);
    }

    public void GenRandomSkillEffect(GameObject target)
    {
        MakeEffect(skillEffects[Random.Range(0, skillEffects.Length)], target.transform.position, Quaternion.identity);
    }

    public void GenSwordSkillEffect(GameObject target)
    {
        MakeEffect(swordSkillEffect, target.transform.position, Quaternion.identity);
    }

    public void DustEffect(Vector3 position, Quaternion rotation)
    {
        MakeEffect(dustEffect, position, rotation);
    }
}
