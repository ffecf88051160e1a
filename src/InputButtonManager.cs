/*
 * Keeps a pressed flag set by Down and Up, which raise KeyDown and KeyUp, and mirrors each change
 * of that flag to the Animator once per frame.
 */
using UnityEngine;
using UnityEngine.Events;
using OPS.Obfuscator.Attribute;
[RemoveOnCompile]
public class InputButtonManager : MonoBehaviour
{
	public UnityEvent KeyDown;
	public UnityEvent KeyUp;

	private Animator animator;

	private bool pressed;
	private bool pressAnim;

	public void Awake()
	{
		animator = GetComponent<Animator>();
	}

	private void Update() {

		if (pressed && Input.touchCount == 0)
			Up();



		// pressAnim holds the last state sent to the Animator, so each trigger fires once per
		// change.
		if (pressAnim != pressed)
		{
			if (pressed)
			{
				animator.SetTrigger("Pressed");
				pressAnim = true;
			}
			else
			{
				animator.SetTrigger("Normal");
			}

		
			pressAnim = pressed;
		}

	

	}

	public void Down()
	{
		pressed = true;
		KeyDown.Invoke();
	}

	public void Up()
	{
		pressed = false;
		KeyUp.Invoke();
	}
}
