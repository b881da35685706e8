/*
 * plasmaStart must run through StartCoroutine. It raises the plasma flag, waits two seconds and
 * spawns the plasma prefab at local offset (0, 5, 13); plasmaStop clears that flag and sets
 * charged.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class op_enemy : MonoBehaviour
{
    public Animator animator;
    public GameObject plasma;

    public void Start()
    {
        animator = GetComponent(typeof(Animator)) as Animator;
    }

    public void Update()
    {

    }

    public IEnumerator plasmaStart()
    {
        animator.SetBool("plasma", true);

        yield return new WaitForSeconds(2);

        Instantiate(plasma, transform.TransformPoint(0, 5, 13), transform.rotation);
    }

    public void plasmaStop()
    {
        animator.SetBool("plasma", false);
        animator.SetBool("charged", true);
    }

    public void Main()
    {
    }
}
