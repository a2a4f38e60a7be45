/*
 * Loads tables of typed config records from JSON by reflection and keeps them per type. A loader
 * gets JSON text from a Unity resource under Config/, from a given resource path, or from a
 * passed-in string run through Utils.DecryptDES. It expects a top-level array of objects, and for
 * each object it creates the record, fills its [Config] fields through LoadItem, calls
 * PostprocessData and files the record by _id. LoadItem converts scalars with GetBaseDataField and
 * recurses into List<> and class fields. GetConfigList2 and GetConfigListFormData share one static
 * cache keyed by the type's simple name, while GetConfigList neither reads nor writes it.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;
using System.Reflection;
using System;

public abstract class ConfigBase
{
    /// <summary>
    /// Maps Type.Name to records by _id, so two record classes with the same simple name in
    /// different namespaces would share one entry. An entry is added only after a whole table
    /// loads, so a failed load caches nothing and the next call tries again.
    /// </summary>
    private static Dictionary<string, Dictionary<int, ConfigBase>> m_configDataList = new Dictionary<string, Dictionary<int, ConfigBase>>();

    /// <summary>
    /// Config("") sets only StringDefaultValue, so a row without _id gets IntDefaultValue, which is
    /// 0.
    /// </summary>
    [Config("")]
    public int _id;

    protected ConfigBase() { }
    /// <summary>
    /// Runs once per record, right after LoadItem fills it and before it is stored, so subclasses
    /// can build derived fields from the loaded ones.
    /// </summary>
    protected virtual void PostprocessData()
    {

    }

    /// <summary>
    /// Parses each separated piece with int.Parse, e.g. "3,7,12" gives {3, 7, 12}; an empty input
    /// or a trailing comma leaves an empty piece, and int.Parse throws on it.
    /// </summary>
    public static int[] ParseIds(string _idstr, char _parseChar = ',')
    {
        string[] ss = _idstr.Split(_parseChar);
        int[] ids = new int[ss.Length];
        for (int i = 0; i < ss.Length; ++i)
        {
            ids[i] = int.Parse(ss[i]);
        }
        return ids;
    }

    /// <summary>
    /// Converts one raw JSON value to the field type, returning the attribute's default for that
    /// type when the value is null. Each target accepts only the source types listed in its branch.
    /// Any other value, and any unlisted target such as a class or list, falls to
    /// ObjectDefaultValue, which is null unless set through the object constructor; LoadItem reads
    /// that null as "not a scalar". With configAttr null the defaults are zero values.
    /// </summary>
    public static object GetBaseDataField(System.Type type, object sd, ConfigAttribute configAttr)
    {
        if (type == typeof(int))
        {
            // A string for an int field is not parsed; it gets the default just as a null does.
            if (sd == null || sd is string)
            {
                return configAttr != null ? configAttr.IntDefaultValue : 0;
            }
            if (sd is int)
            {
                return (int)sd;
            }
            if (sd is float)
            {
                // Rounds down, so 3.7 gives 3 and -1.5 gives -2. An int field given a long or
                // double matches no branch and falls through to the end.
                return Mathf.FloorToInt((float) sd);
            }
            
        }
        else if (type == typeof(long))
        {
            if (sd == null || sd is string)
            {
                return configAttr != null ? configAttr.LongDefaultValue : 0;
            }
            if (sd is long)
            {
                return (long)sd;
            }
            if (sd is int)
            {
                return (long)(int)sd;
            }
            if (sd is float)
            {
                return (long)(float)sd;
            }
            if (sd is double)
            {
                return (long)(double)sd;
            }

        }
        else if (type == typeof(float))
        {
            if (sd == null)
            {
                return configAttr != null ? configAttr.FloatDefaultValue : 0f;
            }
            if (sd is float)
            {
                return (float)sd;
            }
            if (sd is int)
            {
                return (float)(int)sd;
            }

        }
        else if (type == typeof(double))
        {
            if (sd == null)
            {
                return configAttr != null ? configAttr.DoubleDefaultValue : 0d;
            }
            if (sd is double)
            {
                return (double)sd;
            }
            if (sd is float)
            {
                return (double)(float)sd;
            }
            if (sd is int)
            {
                return (double)(int)sd;
            }
            if (sd is long)
            {
                return (double)(long)sd;
            }

        }
        else if (type == typeof(string))
        {
            if (sd == null)
            {
                return configAttr != null ? configAttr.StringDefaultValue : "";
            }
            // Any non-null value, a number or bool included, becomes its ToString text.
            return sd.ToString();
        }
        else if (type == typeof(bool))
        {
            if (sd == null)
            {
                return configAttr != null? configAttr.BoolDefaultValue : false;
            }
            if (sd is bool)
            {
                return (bool)sd;
            }
            if (sd is int)
            {
                return (int)sd == 0 ? false : true;
            }
            if (sd is string)
            {
                // Only "true" in any letter case counts, so "1" or "yes" give false.
                return ((string)sd).Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }
        else if (type.IsEnum)
        {
            // Enums accept only an int that names a defined member; a name string or an undefined
            // number falls to ObjectDefaultValue.
            if (sd != null && sd is int)
            {
                int enumVal = (int)sd;
                if (Enum.IsDefined(type, enumVal))
                {
                    return Enum.ToObject(type, enumVal);
                }
            }                       
        }
        // A default set through the object constructor also replaces a present list or object
        // value, because LoadItem parses those only when this returns null.
        return configAttr != null ? configAttr.ObjectDefaultValue : null;
    }

    /// <summary>
    /// Fills the public fields of _obj, inherited ones included, that carry a ConfigAttribute,
    /// matching JSON keys by exact field name. Unmarked fields and unmatched keys are ignored, and
    /// only the first ConfigAttribute on a field is used.
    /// </summary>
    private static void LoadItem(object _obj, Dictionary<string, object> json)
    {
        FieldInfo[] fiList = _obj.GetType().GetFields();
        int fiLen = fiList.Length;
        FieldInfo fi = null;
        string fieldName = null;
        for (int i = 0; i < fiLen; i++)
        {
            fi = fiList[i];
            System.Object[] attributes = fi.GetCustomAttributes(typeof(ConfigAttribute), true);
            if (attributes != null && attributes.Length > 0)
            {
                if (attributes[0] is ConfigAttribute)
                {
                    ConfigAttribute configAttr = (ConfigAttribute)attributes[0];
                    fieldName = fi.Name;

                    // A missing key overwrites scalar fields with the attribute default and sets
                    // class fields to ObjectDefaultValue, normally null.
                    if (!json.ContainsKey(fieldName))
                    {
                        if (!(fi.FieldType.IsGenericType && fi.FieldType.GetGenericTypeDefinition() == typeof(List<>)))//List请不要设置默认值
                        {
							fi.SetValue(_obj, GetBaseDataField(fi.FieldType, null, configAttr));
                        }
                    } 
                    else
                    {
                        object value = json[fieldName];
                        object newData = GetBaseDataField(fi.FieldType, value, configAttr);
                        if (newData != null)
                        {
                            fi.SetValue(_obj, newData);
                        }
                        else if (fi.FieldType.IsGenericType && fi.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        {//回添这个数组类型的反序列化实现  只实现了较为简单的list嵌套类赋值 对于list嵌套list的赋值 目前项目用不上
                            // A non-list value leaves the field as it is; a list value must really
                            // be a List<object>, since it is cast to that type.
                            if (!(value is System.Collections.IList))
                                continue;

                            List<object> list = (List<object>)value;
                            Type fieldValueType = fi.FieldType.GetGenericArguments()[0];
                            // Elements are appended to the list the field already holds, so the
                            // record class must create that list, and nothing clears it first.
                            var listObj = fi.GetValue(_obj);
                            var addMethod = listObj.GetType().GetMethod("Add");
                            for (int idx = 0; idx < list.Count; idx++)
                            {
                                object val = list[idx];
                                if (val == null)
                                    continue;
                                // Class elements other than string are built with their
                                // parameterless constructor and filled recursively, so each
                                // element must be a JSON object; other elements are converted with
                                // this field's attribute, and null elements are skipped.
                                if (fieldValueType.IsClass && fieldValueType != typeof(string))
                                {
                                    object obj = Activator.CreateInstance(fieldValueType);
                                    LoadItem(obj, (Dictionary<string, object>)val);
                                    addMethod.Invoke(listObj, new object[] { obj });
                                }
                                else
                                {
                                    newData = GetBaseDataField(fieldValueType, val, configAttr);
                                    addMethod.Invoke(listObj, new object[]{ newData });
                                }
                            }
                        }
                        else if (fi.FieldType.IsClass)
                        {
                            object subObj;
                            // A Dictionary<string, object> field takes the parsed JSON object as
                            // it is; any other class is created and filled recursively, and needs
                            // a parameterless constructor and an object value.
                            if (fi.FieldType.Equals(typeof(Dictionary<string, System.Object>)))
                            {
                                subObj = value;
                            }
                            else
                            {
                                subObj = Activator.CreateInstance(fi.FieldType);
                                LoadItem(subObj, (Dictionary<string, System.Object>)value);
                            }
                            fi.SetValue(_obj, subObj);
                        }
                    }
                }
            }
        }
        return;
    }

    /// <summary>
    /// Loads the table on first use; negative ids and ids absent from the table give null.
    /// </summary>
    public static T GetConfig2<T>(int _id) where T : ConfigBase
    {
        if (_id < 0)
        {
            return null;
        }
        Dictionary<int, ConfigBase> list = GetConfigList2<T>();
        if (list.ContainsKey(_id))
        {
            return (T)list[_id];
        }
        return null;
    }

    /// <summary>
    /// Returns the cached table for T, or on the first call loads the resource Config/&lt;type
    /// name&gt;. A missing file, empty text or any parse or cast error is logged and returns null
    /// without caching.
    /// </summary>
    public static Dictionary<int, ConfigBase> GetConfigList2<T>() where T : ConfigBase
    {
        Type type = typeof(T);
        Dictionary<int, ConfigBase> _objects;
        if (!m_configDataList.ContainsKey(type.Name))
        {
            _objects = new Dictionary<int, ConfigBase>();
            string resName = "Config/" + type.Name;
            try
            {
                // Resources.Load returns null for a missing asset, so reading txt.text then throws
                // and lands in the catch.
                TextAsset txt = (TextAsset)Resources.Load(resName);
                if (string.IsNullOrEmpty(txt.text))
                {
                    throw new Exception("Config File [" + resName + "] is empty or not exist!");
                }
                List<object> list = Json.Deserialize(txt.text) as List<object>;
                for (int i = 0; i < list.Count; i++)
                {
                    Dictionary<string, object> dic = (Dictionary<string, object>)list[i];
                    T obj = (T)Activator.CreateInstance(type);
                    LoadItem(obj, dic);
                    obj.PostprocessData();
                    // With duplicate ids the first row is kept and each later one is only logged.
                    if (!_objects.ContainsKey(obj._id))
                    {
                        _objects.Add(obj._id, obj);
                    }
                    else
                    {
                        Debug.LogError(type.Name + " has same id:" + obj._id);
                    }
                }
                m_configDataList.Add(type.Name, _objects);
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("Load Config '{0}' error :{1}\n{2}", resName, ex.Message, ex.StackTrace));
                return null;
            }
        }
        else
        {
            _objects = m_configDataList[type.Name];
        }
        return _objects;
    }

    /// <summary>
    /// Parses the given text instead of a resource, after running it through Utils.DecryptDES. It
    /// shares GetConfigList2's cache, so once a type is loaded by either method the new text is
    /// ignored and the cached table is returned.
    /// </summary>
    public static Dictionary<int, ConfigBase> GetConfigListFormData<T>(string dataText) where T : ConfigBase
    {
        //解密
        dataText = Utils.DecryptDES(dataText);

        Type type = typeof(T);
        Dictionary<int, ConfigBase> _objects;
        if (!m_configDataList.ContainsKey(type.Name))
        {
            _objects = new Dictionary<int, ConfigBase>();
            string resName = type.Name;
            try
            {
                if (string.IsNullOrEmpty(dataText))
                {
                    throw new Exception("Config File [" + resName + "] is empty or not exist!");
                }
                List<object> list = Json.Deserialize(dataText) as List<object>;
                for (int i = 0; i < list.Count; i++)
                {
                    Dictionary<string, object> dic = (Dictionary<string, object>)list[i];
                    T obj = (T)Activator.CreateInstance(type);
                    LoadItem(obj, dic);
                    obj.PostprocessData();
                    if (!_objects.ContainsKey(obj._id))
                    {
                        _objects.Add(obj._id, obj);
                    }
                    else
                    {
                        Debug.LogError(type.Name + " has same id:" + obj._id);
                    }
                }
                m_configDataList.Add(type.Name, _objects);
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("Load Config '{0}' error :{1}\n{2}", resName, ex.Message, ex.StackTrace));
                return null;
            }
        }
        else
        {
            _objects = m_configDataList[type.Name];
        }
        return _objects;
    }

    /// <summary>
    /// Builds a fresh table from the given resource path on every call, without the cache, so one
    /// type can be loaded from several files side by side.
    /// </summary>
    public static Dictionary<int, ConfigBase> GetConfigList<T>(string path) where T : ConfigBase
    {
        Type type = typeof(T);

        Dictionary<int, ConfigBase> _objects = new Dictionary<int, ConfigBase>();

        string resName = path;
        try
        {
            TextAsset txt = (TextAsset)Resources.Load(resName);
            if (string.IsNullOrEmpty(txt.text))
            {
                throw new Exception("Config File [" + resName + "] is empty or not exist!");
            }
            List<object> list = Json.Deserialize(txt.text) as List<object>;
            for (int i = 0; i < list.Count; i++)
            {
                Dictionary<string, object> dic = (Dictionary<string, object>)list[i];
                T obj = (T)Activator.CreateInstance(type);
                LoadItem(obj, dic);
                obj.PostprocessData();
                if (!_objects.ContainsKey(obj._id))
                {
                    _objects.Add(obj._id, obj);
                }
                else
                {
                    Debug.LogError(type.Name + " has same id:" + obj._id);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(string.Format("Load Config '{0}' error :{1}\n{2}", resName, ex.Message, ex.StackTrace));
            return null;
        }
        
        return _objects;
    }
}
