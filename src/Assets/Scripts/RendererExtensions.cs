using UnityEngine;

public static class RendererExtensions
{
    /// <summary>
    /// 判断指定object 是否在指定相机前绘制.
    /// </summary>
    /// <param name="renderer"> Renderer.</param>
    /// <param name="camera"> Camera.</param>
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        // Also true when the bounds only partly overlap the frustum. Occlusion is not considered.
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}
