/*
 * Empty component with no members; attaching it changes nothing.
 */
using UnityEngine;

public class TextManager : MonoBehaviour
{
}
