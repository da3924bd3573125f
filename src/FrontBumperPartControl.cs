/*
 * Carries no fields or methods, so it adds no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrontBumperPartControl : MonoBehaviour
{

}
