using UnityEngine;

// what happens when the arrow meets an object of the level
public class ArowCollision : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        GameObject aObject = collision.gameObject;
        if (aObject.tag == "stop") // lose condition: no more shots, platforms halt
        {
            GameObject.Find("GameManager").GetComponent<ObjectCount>()._gameStartCondition = false;
            GameObject.Find("GameManager").GetComponent<ObjectCount>()._gamePauseCondition = true;
            Debug.Log("Level lost");
        }
        else if (aObject.tag == "destroy") // the arrow goes, the bow is ready already
        {
            Destroy(gameObject);
        }
        else if (System.Array.IndexOf(GameObject.Find("GameManager").GetComponent<XMLHandlerScript>()._manArray, aObject) >= 0)
        {
            // rope is cut, the man drops
            aObject.rigidbody.useGravity = true;
        }
    }

    // trigger to count the collected level score
    void OnTriggerEnter(Collider other)
    {
        GameObject.Find("GameManager").GetComponent<ObjectCount>()._levelScore++;
        Destroy(other.gameObject);
    }
}
