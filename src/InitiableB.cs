/*
 * Declares one parameterless method, InitB, for implementing types.
 */
using UnityEngine;

public interface InitiableB
{
	void InitB();
}
