/*
 * Merges the meshes of several MeshFilters into one skinned mesh on this object, so each source
 * object still moves its own part as a bone. Start fills the filter list from children when none
 * were assigned, sums the array sizes in one pass, then copies vertices, normals, uvs and offset
 * triangle indices in a second pass and hides each source renderer. Each source transform becomes
 * a bone with an identity bind pose, and each of its vertices is weighted fully to it.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour 
{
    public MeshFilter[] meshFilters;
    public Material material;
    
    void Start()
    {
        if(meshFilters.Length == 0)
        {
            Component[] childrenMeshFilters = GetComponentsInChildren(typeof(MeshFilter));
            
            meshFilters = new MeshFilter[childrenMeshFilters.Length];
            int i = 0;
            foreach(MeshFilter filter in childrenMeshFilters)
                meshFilters[i++] = filter;
        }
        
        int vertexCount = 0, normalCount = 0, trianglesCount = 0, uvCount = 0;
        foreach(MeshFilter filter in meshFilters)
        {
            vertexCount += filter.mesh.vertices.Length;
            normalCount += filter.mesh.normals.Length;
            trianglesCount += filter.mesh.triangles.Length;
            uvCount += filter.mesh.uv.Length;
            // Only the first filter's material is taken when none was assigned.
            if(material == null)
                material = filter.gameObject.renderer.material;
        }
        
        Vector3[] vertices = new Vector3[vertexCount];
        Vector3[] normals = new Vector3[normalCount];
        Transform[] bones = new Transform[meshFilters.Length];
        Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
        BoneWeight[] boneWeights = new BoneWeight[vertexCount];
        int[] triangles = new int[trianglesCount];
        Vector2[] uv = new Vector2[uvCount];
        
        int v = 0, t = 0, n = 0, u = 0, boneIndex = 0;
        foreach(MeshFilter filter in meshFilters)
        {
            foreach(int triangle in filter.mesh.triangles)
                triangles[t++] = triangle + v;
            
            bones[boneIndex] = filter.transform;
            // Identity bind pose keeps vertices in the source's local space, so the bone transform
            // alone places them.
            bindPoses[boneIndex] = Matrix4x4.identity;
            
            foreach(Vector3 vertex in filter.mesh.vertices)
            {
                boneWeights[v].weight0 = 1;
                boneWeights[v].boneIndex0 = boneIndex;
                vertices[v++] = vertex;
            }
            
            foreach(Vector3 normal in filter.mesh.normals)
                normals[n++] = normal;
            
            foreach(Vector2 uvValue in filter.mesh.uv)
                uv[u++] = uvValue;
            
            boneIndex++;
            
            MeshRenderer meshRenderer = (MeshRenderer)filter.gameObject.GetComponent(typeof(MeshRenderer));
            // Hidden so the geometry is not drawn twice.
            if(meshRenderer)
                meshRenderer.enabled = false;
        }
        
        Mesh mesh = new Mesh();
        mesh.name = gameObject.name;
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.boneWeights = boneWeights;
        mesh.uv = uv;
        // Triangles are set after vertices because Unity checks indices against the current vertex
        // count.
        mesh.triangles = triangles;
        mesh.bindposes = bindPoses;
        
        SkinnedMeshRenderer meshRend = (SkinnedMeshRenderer)gameObject.AddComponent(typeof(SkinnedMeshRenderer));
        meshRend.sharedMesh = mesh;               
        meshRend.bones = bones;
        
        meshRend.material = material;
    }
}
