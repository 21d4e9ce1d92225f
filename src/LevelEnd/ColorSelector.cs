using System;
using VELMELIX.DataHolders;
using UnityEngine;
using Random = UnityEngine.Random;

namespace VELMELIX.Entity.Environment
{
    public class ColorSelector : MonoBehaviour, IColorSelector
    {
        public static ColorSelector instance { get; private set; }

        public event Action<AtlasHolderSO> OnColorSet;

        public AtlasHolderSO so { get; private set; }
        public AtlasHolderSO CurrentColor => so;

        private void Awake()
        {
            instance = this;
        }

        public void Change(AtlasHolderSO atlas)
        {
            so = atlas;
            OnColorSet?.Invoke(atlas);
        }

        public void RandomColorForward()
        {
            Change(ColorHolder.PlayerMaterials[Random.Range(0, ColorHolder.PlayerMaterials.Length)]);
        }
    }
}
