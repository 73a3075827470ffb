/*
 * Builds the music graph that BeatManager walks. There are five layers of BeatNode, each node
 * holding one clip loaded from Resources, and BeatTransition entries link them, each with the
 * number of the layer it leads to as its condition. Layers are built bottom up, and each new layer
 * also adds the links between itself and the layer below, so the order of Start's loop matters.
 * The first node of layer 0 becomes the manager's starting node.
 */
using UnityEngine;
using System.Collections.Generic;

public class BeatInitializer : MonoBehaviour {

	/// <summary>
	/// Adding the node index gives the clip letter, e.g. index 3 in layer 2 loads "Music/2D".
	/// </summary>
	private const int startCharIdx = 65; //"A"

	public BeatManager beatManager;

	private List<int> layerItems;
	private List<List<BeatNode>> beatNodesList;
	private AudioClip[] audioClips;

	public void Start()
	{
		layerItems = new List<int>();
		// These are the most clips tried per layer.
		layerItems.Add(16); //"A-P"
		layerItems.Add(8);  //"A-H"
		layerItems.Add(8);
		layerItems.Add(8);
		layerItems.Add(8);

		beatNodesList = new List<List<BeatNode>>();
		for(int i = 0; i < layerItems.Count; i++)
		{
			// createBeatNodesForLevel reads beatNodesList[i-1], so each layer must be added here
			// before the next one is built.
			List<BeatNode> nodes = createBeatNodesForLevel(i);
			beatNodesList.Add(nodes);
			if(i == 0) beatManager.initialBeatNode = nodes[0];
		}
	}

	private List<BeatNode> createBeatNodesForLevel(int layer)
	{
		List<BeatNode> nodes = new List<BeatNode>();

		//create beatNodes
		for(int i = 0; i < layerItems[layer]; i++)
		{
			BeatNode node = new BeatNode();

			string letter = char.ConvertFromUtf32(startCharIdx + i);
			string content = "Music/" + layer + letter;
			AudioClip clip = Resources.Load<AudioClip>(content);

			// Missing clips are skipped, so a layer can end up shorter than its layerItems count;
			// the lookups below need every layer to keep at least one node.
			if(clip != null)
			{
				node.setClip(clip);
				nodes.Add(node);
			}
		}

		//horizontal transitions for each node
		for(int i = 0; i < nodes.Count; i++)
		{
			BeatTransition transition = new BeatTransition();

			//transition to next node in this layer
			int nextIdx = i + 1;
			// The last node wraps back to the first, so each layer loops while its condition
			// holds.
			if(nextIdx >= nodes.Count) nextIdx = 0;

			BeatNode from = nodes[i];
			BeatNode to = nodes[nextIdx];

			transition.condition = layer;
			transition.targetNode = to;
			from.transitions.Add(transition);
		}

		if(layer > 0)
		{
			//all transitions one level down
			for(int i = 0; i < nodes.Count; i++)
			{
				BeatTransition transition = new BeatTransition();
				BeatNode from = nodes[i];

				List<BeatNode> nodes_dw = beatNodesList[layer-1];
				int nextIdx = i + 1;
				if(nextIdx >= nodes_dw.Count) nextIdx = 0;

				// Each node links down to the node after index i in the layer below, wrapping at
				// that layer's end.
				BeatNode to = nodes_dw[nextIdx % nodes_dw.Count];

				transition.condition = layer-1;
				transition.targetNode = to;
				from.transitions.Add(transition);
			}

			//all transitions of next lower layer one level up
			List<BeatNode> nodes_dw2 = beatNodesList[layer-1];
			for(int i = 0; i < nodes_dw2.Count; i++)
			{
				BeatTransition transition = new BeatTransition();

				//transition to next node
				int nextIdx = i + 1;
				if(nextIdx >= nodes_dw2.Count) nextIdx = 0;

				BeatNode from = nodes_dw2[i];
				// Layers may differ in size, so the index wraps with modulo: with 16 nodes in
				// layer 0 and 8 in layer 1, node 10 of layer 0 links up to node 11 % 8 = 3.
				BeatNode to = nodes[nextIdx % nodes.Count];

				transition.condition = layer;
				transition.targetNode = to;
				from.transitions.Add(transition);
			}
		}

		return nodes;
	}
}
