/*
 * Spawns a grid of background tiles at start and bobs each one up and down every frame. Start
 * builds amount/2 rows of amount tiles, each with its own random height jitter, speed and phase,
 * and keeps them in a list. Update then moves each tile to its start height plus a sine wave and
 * leaves X and Z as they are.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PritaVo.Components
{
    public class BackgroundTiles : MonoBehaviour
    {
        /// <summary>
        /// A struct, so the foreach in Update works on copies; positions are written through the
        /// Object reference.
        /// </summary>
        private struct Tile
        {
            public GameObject Object;
            public float StartY;
            public float Magnitude;
            public int Offset;
        }
        
        public GameObject tilePrefab;
        public int amount;
        public int y;
        public int z;
        
        private readonly List<Tile> _tiles = new();

        private void Start()
        {
            // X of the first column; with amount 4 this is 30 and the row runs 30, 10, -10, -30,
            // centred on zero.
            var lastX = amount * 10 - 10;
            var x = lastX;
            // Integer division: an odd amount such as 5 gives 2 rows.
            for (int zTile = 0; zTile < amount / 2; zTile++)
            {
                for (int xTile = 0; xTile < amount; xTile++)
                {
                    var tile = new Tile()
                    {
                        Object = Instantiate(tilePrefab, new Vector3(x, y + Random.Range(-5, 5), z),
                            Quaternion.identity, transform)
                    };
                    tile.StartY = tile.Object.transform.position.y;
                    tile.Magnitude = Random.Range(-1f, 1f);
                    tile.Offset = Random.Range(-10, 10);
                    _tiles.Add(tile);
                    x -= 20;
                }

                x = lastX;
                z += 20;
            }
        }

        private void Update()
        {
            foreach (var tile in _tiles)
            {
                // Amplitude and speed both come from Magnitude: a tile with Magnitude 0.5 swings 5
                // units each way around StartY, and a negative Magnitude reverses the phase.
                tile.Object.transform.position = new Vector3(tile.Object.transform.position.x,
                    tile.StartY + 10 * tile.Magnitude * Mathf.Sin(Time.time * -tile.Magnitude + tile.Offset), tile.Object.transform.position.z);
            }
        }
    }
}
