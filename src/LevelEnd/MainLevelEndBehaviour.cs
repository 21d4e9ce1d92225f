/*
 * Drives the main level end. In Awake it reads the character's collectible handler through the
 * main camera's parent and caches the current color and material, then keeps them updated through
 * the selector's OnColorSet event while enabled. The first atlas holder that enters the trigger
 * switches the selector to its atlas, lets the subclass react to whether it stands on a standing
 * stage, and starts the end sequence. That sequence waits, zooms the camera, then calls End.
 */
using System.Collections;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Interactions;
using VELMELIX.UI.Stage.Visuals.UIAnim;
using VELMELIX.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public abstract class MainLevelEndBehaviour : LevelEndBehaviourBase, IColorReceiver
    {
        public IColorSelector _colorSelector { get; private set; }

        public Material mat { get; private set; }

        protected bool InLevelEnd;

        public Color color { get; private set; }

        protected abstract void OnTriggerEndPassable(bool standings);

        protected abstract void OnFall();

        protected override void Awake()
        {
            base.Awake();
            CharacterCollectibleHandler = Camera.main.GetComponentInParent<ICharacterComponentHolder>().CharacterCollectibleHandler;
            _colorSelector = (CharacterCollectibleHandler as ICharacterCollectibleHandlerEndGame).ColorSelector;
            color = _colorSelector.CurrentColor.Color;
            mat = _colorSelector.CurrentColor.Mat;
        }

        protected virtual void OnEnable()
        {
            CharacterCollectibleHandler = Camera.main.GetComponentInParent<ICharacterComponentHolder>().CharacterCollectibleHandler;
            _colorSelector.OnColorSet += ColorSelectorOnOnColorSet;

        }

        protected virtual void OnDisable()
        {
            (CharacterCollectibleHandler as ICharacterCollectibleHandlerEndGame).ColorSelector.OnColorSet -= ColorSelectorOnOnColorSet;
            // The shared flag is reset only when the component itself is disabled while its object
            // stays active in the hierarchy, not when the object is deactivated.
            if (gameObject.activeInHierarchy)
            {
                LevelEndBehaviourBase._levelEnded = false;
            }
        }

        protected override IEnumerator TriggerEnd(float waitTime = 0)
        {
            yield return base.TriggerEnd(waitTime);
            yield return this.WaitForFixedUpdates(0.05f);
            // End runs only as the zoom's completion callback, after the delay and the
            // fixed-update wait.
            Camera.main.GetComponent<CameraZoom>().ZoomInEnd(onComplete: End);
        }

        protected virtual void OnTriggerEnter(Collider other)
        {
            // InLevelEnd blocks any later atlas holder from restarting the end sequence on this
            // instance.
            if (other.TryGetComponent(out ILevelEndAtlasHolder handler) && InLevelEnd == false)
            {
                InLevelEnd = true;
                // The selector is re-read from the current handler before changing it, so the
                // atlas goes to the handler that OnEnable resolved.
                _colorSelector = (CharacterCollectibleHandler as ICharacterCollectibleHandlerEndGame).ColorSelector;
                _colorSelector.Change(handler.AtlasHolderSO);
                OnTriggerEndPassable(other.GetComponentInParent<IStandingStage>() != null);
                StartCoroutine(TriggerEnd());
            }
        }

        protected void Explode()
        {
            // Spawns 100 objective effects at the character's position, each tinted with the
            // selector's current color and started with this level end, then destroys the
            // character object.
            for (int i = 0; i < 100; i++)
            {
                var fx = UnityEngine.Object.Instantiate(ObjectiveManager.Instance.fx, CharacterCollectibleHandler.GetCharacterScriptRef().transform.position,
                    Quaternion.identity);
                fx.GetComponent<ObjectiveFx>().Color =
                    (CharacterCollectibleHandler as ICharacterCollectibleHandlerEndGame).ColorSelector.CurrentColor;
                fx.GetComponent<ObjectiveFx>().Go(this);
            }

            Destroy(CharacterCollectibleHandler.GetCharacterScriptRef().gameObject);
        }

        public void ColorSelectorOnOnColorSet(AtlasHolderSO so)
        {
            // This keeps color and mat in step with every OnColorSet, so subclasses broadcast the
            // latest pair.
            color = so.Color;
            mat = so.Mat;
        }
    }
}
