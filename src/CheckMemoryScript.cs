/*
 * An empty MonoBehaviour that adds no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CheckMemoryScript : MonoBehaviour
{
}
