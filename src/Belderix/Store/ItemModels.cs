/*
 * Inspector-only data holding scene model objects, grouped by inventory group and keyed within
 * each group by inventory type; it contains no logic.
 */
using Belderix.Generic;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belderix.Store
{
    public class ItemModels : MonoBehaviour
    {
        public List<ModelGroup> groups;
        

        /// <summary>
        /// One group's list of models, selected by its groupType.
        /// </summary>
        [Serializable]
        public class ModelGroup
        {
            [SerializeField] string name;
            public Belderix.Generic.InventoryGroup groupType;
            public List<Model> models;
        }

        [Serializable]
        public class Model
        {
            [SerializeField] string name;
            public InventoryType type;
            public GameObject model;
        }
    }
}
