using System.Collections.Generic;
using UnityEngine;

namespace OBTARO.Facemania.Views.Effects
{
	/// <summary>
	/// Covers the level image with a grid of tiles and takes them away in a random order as the
	/// distortion clears.
	/// </summary>
	public class LevelImageEffectTiles : ILevelEffect
	{
		private const int tilesPerSide = 5;

		private Transform _tilesContainer;
		private GameObject _tilePrefab;
		private Shader _tileShader;
		private List<GameObject> _tiles = new List<GameObject>();

		public LevelImageEffectTiles(Transform tilesContainer, GameObject tilePrefab, Shader tileShader)
		{
			_tilesContainer = tilesContainer;
			_tilePrefab = tilePrefab;
			_tileShader = tileShader;
		}

		public void Init(UITexture texture, Camera camera, GameObject plane)
		{
			// The grid fills the container's unit square around its origin; the scene places and
			// scales the container over the image.
			float tileSize = 1f / tilesPerSide;
			for (int x = 0; x < tilesPerSide; x++)
			{
				for (int y = 0; y < tilesPerSide; y++)
				{
					GameObject tile = Object.Instantiate(_tilePrefab) as GameObject;
					tile.transform.parent = _tilesContainer;
					tile.transform.localPosition = new Vector3((x + 0.5f) * tileSize - 0.5f, (y + 0.5f) * tileSize - 0.5f, 0);
					tile.transform.localScale = new Vector3(tileSize, tileSize, 1);
					tile.renderer.material.shader = _tileShader;

					// Inserting each tile at a random place shuffles the order of removal.
					_tiles.Insert(Random.Range(0, _tiles.Count + 1), tile);
				}
			}
		}

		public void Process(UITexture texture, Camera camera, GameObject plane, float percents)
		{
			// The first tiles of the list stay: 1 keeps all 25, 0.5 keeps 13, 0 none.
			int tilesKept = Mathf.CeilToInt(percents * _tiles.Count);
			for (int i = 0; i < _tiles.Count; i++)
			{
				_tiles[i].SetActive(i < tilesKept);
			}
		}
	}
}
