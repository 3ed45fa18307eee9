/*
 * Declares an empty MonoBehaviour component with no fields or per-frame behaviour.
 */
using UnityEngine;

public class CarControll : MonoBehaviour
{


}
