/*
 * Declares an empty MonoBehaviour component with no fields or behaviour.
 */
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class powerUPMovements : MonoBehaviour
{
  

}
