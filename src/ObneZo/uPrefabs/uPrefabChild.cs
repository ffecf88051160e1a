/*
 * Non-root node in a uPrefab hierarchy that has no asset of its own. uPrefabParent is looked up
 * with FindParentComponent on every access. When processing children, it passes down its own
 * inherited parentAssetGUID and lets that uPrefab allocate the ids. Without a uPrefab above it,
 * its children are left unprocessed.
 */
using UnityEngine;

namespace ObneZo.uPrefabs
{
    [ExecuteInEditMode]
    public class uPrefabChild : uObject
    {
        public override uObject asset
        {
            get
            {
                return null;
            }
        }

        public override uPrefab uPrefabParent
        {
            get
            {
                return FindParentComponent<uPrefab>(transform);
            }
        }

        public override void OnProcessChildren()
        {
            base.OnProcessChildren();

            // This lookup runs here and again for each child in the loop.
            if (uPrefabParent)
            {
                foreach (Transform child in transform)
                {
                    var cscript = child.GetComponent<uObject>() ? child.GetComponent<uObject>() : child.gameObject.AddComponent<uPrefabChild>();
                    cscript.parentAssetGUID = this.parentAssetGUID;
                    uPrefabParent.AllocateInstanceId(cscript);

                    cscript.OnProcessChildren();
                }
            }
        }
    }
}
