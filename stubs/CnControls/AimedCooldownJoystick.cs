// Stand-in for the CnControls on-screen joystick with aiming and cooldown: src/ only finds it and turns it on and off.
namespace CnControls
{
	public class AimedCooldownJoystick : UnityEngine.MonoBehaviour
	{
	}
}
