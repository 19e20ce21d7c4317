/*
 * Turns a list of directory paths into a flat list of tree nodes linked by ID and ParentId. The
 * list holds a fixed root with ID 0, one node per given path under the root, and one node for
 * every subdirectory found recursively beneath each existing path. IDs come from a counter reset
 * to the root ID on every Generate call, so each call numbers the non-root nodes 1, 2, 3 in
 * creation order. The returned sequence is the generator's own list, which the next Generate call
 * clears and refills.
 */
using VELVORA.GEObüro.TechnischeDatenExplorer.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VELVORA.GEObüro.TechnischeDatenExplorer
{
    internal class NodeGenerator
    {
        private int datenpfadId;
        private readonly List<TechnischeDatenpfadNode> nodes = new List<TechnischeDatenpfadNode>();
        public const int RootId = 0;

        private TechnischeDatenpfadNode CreateRootNode()
        {
            SetDatenPfadIdToRoot();
            return new TechnischeDatenpfadNode(RootId, "Technische Programmpfade");
        }

        private void SetDatenPfadIdToRoot()
        {
            datenpfadId = RootId;
        }

        private int GetNextNodeId()
        {
            // Pre-increment, so the first node after the root receives ID 1.
            return ++datenpfadId;
        }

        private TechnischeDatenpfadNode CreateTechnischeDatenpfadNode(int parentId, DirectoryInfo dirInfo, int id)
        {
            return new TechnischeDatenpfadNode(id, dirInfo.Name, dirInfo.FullName, parentId);
        }

        private TechnischeDatenpfadNode CreateNode(string path, int parentId)
        {
            var dirInfo = new DirectoryInfo(path);
            var id = GetNextNodeId();

            return CreateTechnischeDatenpfadNode(parentId, dirInfo, id);
        }

        private TechnischeDatenpfadNode AddNode(List<TechnischeDatenpfadNode> nodes, int parentId, string directory)
        {
            var node = CreateNode(directory, parentId);
            nodes.Add(node);

            return node;
        }

        private void AddPathNode(string pfad, int parentId, List<TechnischeDatenpfadNode> nodes)
        {
            var pfadNode = AddNode(nodes, parentId, pfad);
            AddPathSubdirectories(pfadNode, nodes);
        }

        public IEnumerable<TechnischeDatenpfadNode> Generate(IEnumerable<string> pfade)
        {
            nodes.Clear();
            AddRootNode();
            CreateNodes(pfade);

            return nodes;
        }
        private void CreateNodes(IEnumerable<string> pfade)
        {
            foreach (var pfad in pfade)
            {
                // Every given path becomes a direct child of the root, even when one path lies
                // inside another.
                AddPathNode(pfad, RootId, nodes);
            }
        }

        private void AddRootNode()
        {
            var rootNode = CreateRootNode();
            nodes.Add(rootNode);
        }

        private void AddPathSubdirectories(TechnischeDatenpfadNode pathNode, List<TechnischeDatenpfadNode> nodes)
        {
            // A path that does not exist still gets its own node, just without children.
            if (!Directory.Exists(pathNode.Pfad))
            {
                return;
            }

            var subdirectories = GetSubdirectoriesFrom(pathNode);
            AddSubDirectoryNodesTo(subdirectories, pathNode, nodes);
        }

        private void AddSubDirectoryNodesTo(string[] subdirectories, TechnischeDatenpfadNode pathNode, List<TechnischeDatenpfadNode> nodes)
        {
            foreach (var subDirectory in subdirectories)
            {
                AddSubDirectoryNodeTo(subDirectory, pathNode, nodes);
            }
        }

        private void AddSubDirectoryNodeTo(string subDirecotry, TechnischeDatenpfadNode pathNode, List<TechnischeDatenpfadNode> nodes)
        {
            var parentDir = Directory.GetParent(subDirecotry).FullName;
            // The direct parent is looked up by full path among the nodes already created; if none
            // matches, the node hangs under the given path node. For example, under path A with
            // subfolder A\B\C, C gets B's ID if B is already listed, otherwise A's. LastOrDefault
            // picks the most recently added match when the same folder appears twice.
            var directParent = nodes.LastOrDefault(n => n.Pfad == parentDir) ?? pathNode;

            AddNode(nodes, directParent.ID, subDirecotry);
        }

        private string[] GetSubdirectoriesFrom(TechnischeDatenpfadNode pathNode)
        {
            // The search is recursive, so one call returns every nested folder below the path.
            return Directory.GetDirectories(pathNode.Pfad, "*", SearchOption.AllDirectories);
        }

        public static bool IsRootNode(TechnischeDatenpfadNode node)
        {
            return node.ID == RootId;
        }
    }
}
