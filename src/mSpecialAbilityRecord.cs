/*
 * Time-only record. Applying it calls doSpecialAbility on every mSpeciable component of the clone.
 */
using UnityEngine;
using System;

[Serializable]
public class mSpecialAbilityRecord : mUnitRecord
{

    public mSpecialAbilityRecord(float time) : base(time) {
        
    }

    public override void applyRecord(mCloneController clone)
    {
       foreach(mSpeciable speciable in clone.gameObject.GetComponents<mSpeciable>())
        {
            speciable.doSpecialAbility();
        }
    }


}
