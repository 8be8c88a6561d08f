/*
 * Moves the object back and forth along its local forward axis while _ismovement is set, turning
 * around when world x reaches rightRestriction or leftRestriction.
 */
using UnityEngine;

public class WingMovement : MonoBehaviour
{
     public MovementType movementType;
	public bool _ismovement;
     public float movementSpeed;
     public float rightRestriction;
     public float leftRestriction;


     // Use this for initialization
     void Start()
     {

     }

     // Update is called once per frame
     void Update()
     {
         if(_ismovement)
         {
         switch (movementType)
         {
             case MovementType.right:
                 transform.Translate(-Vector3.forward * Time.deltaTime * movementSpeed);
                 break;
             case MovementType.left:
                 transform.Translate(Vector3.forward * Time.deltaTime * movementSpeed);
                 break;
         }
            }
         // The bounds are checked even when movement is off. Because right moves along local
         // -forward, how the direction maps to world x depends on the object's rotation.
         if (transform.position.x >= rightRestriction)
         {
             movementType = MovementType.left;
         }
         if (transform.position.x <= leftRestriction)
         {
             movementType = MovementType.right;
         }
     }

     public enum MovementType
     {
         right = 0,
         left = 1
     }
 }
