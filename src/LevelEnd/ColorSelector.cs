/*
 * Holds the current AtlasHolderSO and broadcasts each change through OnColorSet; so and
 * CurrentColor both read that one field. Awake stores this as instance, so the last one to wake is
 * the one other code reaches.
 */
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

        [SerializeField] private AtlasHolderSO atlas;

        public AtlasHolderSO so => atlas;
        public AtlasHolderSO CurrentColor => so;

        private void Awake()
        {
            instance = this;
        }

        public void Change(AtlasHolderSO atlas)
        {
            // The field is updated before the event fires, so listeners that read CurrentColor
            // already see the new atlas.
            this.atlas = atlas;
            OnColorSet?.Invoke(atlas);
        }

        public void RandomColorForward()
        {
            // The int overload of Random.Range excludes its maximum, so any index from 0 to
            // Length-1 can come up. An empty array gives index 0 and throws.
            Change(ColorHolder.PlayerMaterials[Random.Range(0, ColorHolder.PlayerMaterials.Length)]);
        }
    }
}
