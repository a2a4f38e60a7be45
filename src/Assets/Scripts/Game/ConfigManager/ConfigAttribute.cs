/*
 * Marks a field for the JSON config loader and carries its fallback value. Each constructor fills
 * only the default of its own argument type, so the loader reads the default matching the field's
 * type and every other default stays zero, empty, false or null.
 */
using UnityEngine;

public class ConfigAttribute : System.Attribute
{
    public int IntDefaultValue = 0;
    public long LongDefaultValue = 0;
    public string StringDefaultValue = "";
    public float FloatDefaultValue = 0;
    public double DoubleDefaultValue = 0;
    public bool BoolDefaultValue = false;

    public object ObjectDefaultValue = null;
    public ConfigAttribute() { }

    public ConfigAttribute(object _objectDefault)
    {
        ObjectDefaultValue = _objectDefault;
    }

    public ConfigAttribute(int _intDefault)
    {
        IntDefaultValue = _intDefault;
    }

    public ConfigAttribute(string _strDefault)
    {
        StringDefaultValue = _strDefault;
    }

    public ConfigAttribute(float _floatDefault)
    {
        FloatDefaultValue = _floatDefault;
    }

    public ConfigAttribute(bool _boolDefault)
    {
        BoolDefaultValue = _boolDefault;
    }

    public ConfigAttribute(long _longDefault)
    {
        LongDefaultValue = _longDefault;
    }

    public ConfigAttribute(double _doubleDefaultValue)
    {
        DoubleDefaultValue = _doubleDefaultValue;
    }
}
