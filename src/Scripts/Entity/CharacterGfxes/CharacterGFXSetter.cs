/*
 * Base for objects that show one of several CharacterGFX looks. Awake gathers the Gfxes and
 * subscribes to save-data and skin-change events that subclasses handle, and OnDestroy detaches
 * them. Disabling hides one random Gfx, and re-enabling shows it again if it had been visible.
 */
using VELMELIX.Entity.Collectibles;
using VELMELIX.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

namespace VELMELIX.Entity.CharacterGfxes
{
    public abstract class CharacterGFXSetter : MonoBehaviour
    {
        protected abstract void SkinObjectOnOnSkinChange(int obj, SkinType type);

        protected abstract void UnlockManagerOnOnSaveDataHandled(int arg1, int arg2);

        protected CharacterGFX[] Gfxes;

        protected virtual void Awake()
        {
            // Passing true also gathers Gfxes on inactive objects, so looks that start hidden can
            // be switched on.
            Gfxes = GetComponentsInChildren<CharacterGFX>(true);
            UnlockManager.OnSaveDataHandled += UnlockManagerOnOnSaveDataHandled;
            UI.MaterialCollectionSkinController.Instance.GetSkinObject(UnlockManager.lastType).OnSkinChange += SkinObjectOnOnSkinChange;
        }

        private void OnDestroy()
        {
            UnlockManager.OnSaveDataHandled -= UnlockManagerOnOnSaveDataHandled;
            // The skin object is looked up again by UnlockManager.lastType. This detaches the
            // handler only if lastType still names the same skin type as in Awake.
            UI.MaterialCollectionSkinController.Instance.GetSkinObject(UnlockManager.lastType).OnSkinChange -= SkinObjectOnOnSkinChange;
        }

        private GameObject _hiddenGfx;

        private void OnEnable()
        {
            if (_hiddenGfx != null) _hiddenGfx.SetActive(true);
            _hiddenGfx = null;
        }

        private void OnDisable()
        {
            if (Gfxes.Length == 0) return;
            var gfx = Gfxes[Random.Range(0, Gfxes.Length)].gameObject;
            // The Gfx is remembered only if it was visible, so OnEnable does not reveal one that
            // was already off.
            if (gfx.activeSelf) _hiddenGfx = gfx;
            gfx.SetActive(false);
        }


        protected void SetGfxes(int obj)
        {
            Gfxes[GetRandomGfxUpToType(obj)].gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns an index from 0 to Gfxes.Length - 1, because the integer Random.Range excludes
        /// its upper bound.
        /// </summary>
        public int GetRandomGfxUpToType(int obj)
        {
            return Random.Range(0, Gfxes.Length);
        }
    }
}
