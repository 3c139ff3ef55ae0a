/// <summary>
/// Two grid variants, Grid2D as 0 and Grid3D as 1.
/// </summary>
public enum MeshBatcherGridType
{
    Grid2D,
    Grid3D
}
