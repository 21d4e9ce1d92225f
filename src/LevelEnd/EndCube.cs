/*
 * Level-end cube that hands its serialized atlas holder to whatever reads ILevelEndAtlasHolder and
 * can recolor its skinned mesh.
 */
using UnityEngine;
using System;
using TMPro;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Utility;

namespace VELMELIX.Entity.Environment.LevelEnd {
    public class EndCube : MonoBehaviour, IColorChanger, IEndCube, ILevelEndAtlasHolder{
        private SkinnedMeshRenderer r;

        private TextMeshProUGUI[] multiplierTexts;

        public int Index { get; private set; }

        [SerializeField] private AtlasHolderSO atlasHolderSO;

        public AtlasHolderSO AtlasHolderSO => atlasHolderSO;
        
        // Start is called before the first frame update
        void Start()
        {
            r = GetComponentInChildren<SkinnedMeshRenderer>();
            multiplierTexts = GetComponentsInChildren<TextMeshProUGUI>();
        }
        
        public void ChangeColor(Color c)
        {
            // This needs Start to have run, since the renderer is looked up there. Using .material
            // tints this renderer's own material instance.
            r.material.SetColor("_Color", c);
        }
    }
}
