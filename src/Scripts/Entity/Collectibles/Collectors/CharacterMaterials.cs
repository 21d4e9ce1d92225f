/*
 * Serializable holder for a character's default material.
 */
using System;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles.Collectors
{
    [Serializable]
    public class CharacterMaterials
    {
        public Material DefaultMaterial;
    }
}
