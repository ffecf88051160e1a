using UnityEngine;

public class JuggernautCloneController : mJuggernautCloneController
{
}
