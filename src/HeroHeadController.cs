/*
 * An empty component with no behaviour of its own.
 */
using UnityEngine;

public class HeroHeadController : MonoBehaviour
{
}
