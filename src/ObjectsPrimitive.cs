public enum ObjectsPrimitive
{
    Cube,
    Cylinder,
    Cone,
    Sphere,
    Pyramid
}
