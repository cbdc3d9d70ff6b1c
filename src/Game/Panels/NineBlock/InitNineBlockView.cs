/*
 * Instantiates a tile prefab under this transform for each non-None entry of a block list, injects
 * it through the Zenject container and gives its presenter the block and list index. It then adds
 * one extra last-block prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.NineBlock
{
    public class InitNineBlockView : MonoBehaviour 
    {
        [SerializeField] private GameObject _blockPrefab;
        [SerializeField] private GameObject _lastBlockPrefab;

        [Inject] private readonly DiContainer _container;

        public void CreateBlocks(List<Block> blockList)
        {
            for (var i = 0; i < blockList.Count; i++)
            {
                if (blockList[i] == Block.None)
                {
                    continue;
                }

                var block = Instantiate(_blockPrefab, transform, false);
                // Injection and field setup happen here, before the presenter's Start, which reads
                // the model, block and spaceIndex.
                _container.InjectGameObject(block);
                var blockPresenter = block.GetComponent<BlockPresenter>();
                blockPresenter.block = blockList[i];
                blockPresenter.spaceIndex = i;
            }
            
            CreateLastBlock();
        }

        private void CreateLastBlock()
        {
            var lastblock = Instantiate(_lastBlockPrefab, transform, false);
            _container.InjectGameObject(lastblock);
        }
    }
}
