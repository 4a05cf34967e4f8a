/*
 * Helpers for skill animations. They show reused or new copies of objects at matching transforms
 * and slow or restore global time.
 */
using UnityEngine;

public class SkillHelper : MonoBehaviour {
    public GameObject[] objects;
    public Transform[] transforms;
    public void SumonObject(int i)
    {
        // Index i must be valid in both arrays. This moves and reuses one object, while
        // SumonDestroyableObject makes a new copy on every call.
        objects[i].transform.position = transforms[i].position;
        objects[i].transform.rotation = transforms[i].rotation;
        objects[i].SetActive(true);
    }
    public void SumonDestroyableObject(int i)
    {
        Instantiate(objects[i], transforms[i].position, transforms[i].rotation);
    }
    public void SetBatTu()
    {
    }
    public void SetBinhThuong()
    {
    }
    public void SlowTimeScale()
    {
        Time.timeScale = 0.2f;
        // This animator switches to unscaled time so it keeps full speed while the rest runs at
        // 0.2. The restore methods reset timeScale but leave updateMode unscaled.
        GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
    }
    public void NormalTimeScale()
    {
        Time.timeScale = 1;

    }
    
        public void SlowdownWhenUseSkill()
    {
        Time.timeScale = 0.3f;
        GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;

    }
    public void NormalWhenUseSkill()
    {
        Time.timeScale = 1f;
    }
   

}
