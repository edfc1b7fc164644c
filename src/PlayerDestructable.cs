/*
 * When the ball hits a DieCollider, each object in ballChild is activated and given velocity (10,
 * 10), up and to the right.
 */
using UnityEngine;

public class PlayerDestructable : MonoBehaviour
{
    [SerializeField]
    GameObject[] ballChild;

    private void OnCollisionEnter2D(Collision2D target)
    {

        if (target.gameObject.tag == "DieCollider")
        {

            for (int i = 0; i < ballChild.Length; i++)
            {
                ballChild[i].SetActive(true);
                ballChild[i].GetComponent<Rigidbody2D>().velocity = new Vector2(10, 10);
            }
           
        }
    }
}
