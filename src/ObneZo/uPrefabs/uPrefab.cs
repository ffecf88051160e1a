/*
 * Root of a uObject hierarchy, whose callbacks also run in edit mode. Processing children gives
 * each direct child a uObject, stamps it with this root's assetGUID, has this root allocate its
 * instance id, and then recurses into that child.
 */
using UnityEngine;

namespace ObneZo.uPrefabs
{
    [ExecuteInEditMode]
    public class uPrefab : uObject
    {
        private uObject m_asset;

        public override uObject asset
        {
            get { return m_asset; }
        }

        public override void OnProcessChildren()
        {
            base.OnProcessChildren();

            // Add uPrefabChild object for every child transform without one.
            foreach (Transform child in transform)
            {
                // Children that already have any uObject, including a nested uPrefab, keep it and
                // are still restamped.
                var cscript = child.GetComponent<uObject>() ? child.GetComponent<uObject>() : child.gameObject.AddComponent<uPrefabChild>();
                cscript.parentAssetGUID = this.assetGUID;
                AllocateInstanceId(cscript);

                // Do this for every child recursively.
                cscript.OnProcessChildren();
            }
        }
    }
}
