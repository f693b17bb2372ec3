/*
 * Makes a copy of the runtime object by reflection, walking its public fields. Each field value is
 * first copied by calling its Clone when the field type implements ICloneable, or by reference
 * otherwise. Fields whose type is a list or dictionary then get a second pass. That pass gives the
 * copy its own collection when it still shares the source's, and replaces each cloneable element
 * or value with its clone. Keys and non-cloneable elements stay shared between source and copy.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

namespace PelveNor.AnalysisEntity
{
    /// <summary>
    /// 基类，提供基于反射的字段克隆
    /// </summary>
    public abstract class BaseObject : ICloneable
    {
        /// <summary>
        /// 深度克隆
        /// </summary> 
        public object Clone()
        {
            // Activator.CreateInstance needs a public parameterless constructor on the derived
            // type, and the copy has that derived type, not BaseObject.
            object t_object = Activator.CreateInstance(this.GetType());
            FieldInfo[] fi = t_object.GetType().GetFields();
            
            // copy all of the fields from this to t_object
            int index = 0;
            // index advances once per pass, so fi[index] and item come from the same position of
            // two GetFields results for the same type.
            foreach (FieldInfo item in t_object.GetType().GetFields())
            {
                // is instance ICloneable
                Type member = item.FieldType.GetInterface("ICloneable", true);

                // A null value stays null. A List<T> field, whose type lacks ICloneable, is at
                // this point the same list object in both source and copy.
                if (member != null)
                {
                    ICloneable temp = (ICloneable)item.GetValue(this);
                    fi[index].SetValue(t_object, temp == null ? null : temp.Clone());
                }
                else
                    fi[index].SetValue(t_object, item.GetValue(this));

                // A field that also implements IEnumerable, such as a list, dictionary or string,
                // gets this extra pass after the copy above.
                Type member1 = item.FieldType.GetInterface("IEnumerable", true);
                if (member1 != null) 
                { 
                    // this a enumeration		 
                    IEnumerable tmpData = (IEnumerable)item.GetValue(this);

                    Type memberEnum = fi[index].FieldType.GetInterface("IList", true);
                    Type memberDic = fi[index].FieldType.GetInterface("IDictionary", true);

                    int j = 0;
                    if (memberEnum != null && tmpData != null)
                    {
                        // The list elements are replaced in the copy's own collection, which is
                        // a separate list from the source object's one.
                        IList tmpEnum = (IList)fi[index].GetValue(t_object);
                        // The reference was shared, so a new collection of the same runtime type
                        // is filled with the same elements. Later replacements then touch only the
                        // copy; this needs a parameterless constructor on that type.
                        if (ReferenceEquals(tmpEnum, tmpData))
                        {
                            tmpEnum = (IList)Activator.CreateInstance(tmpData.GetType());
                            foreach (object thisEnum in tmpData)
                                tmpEnum.Add(thisEnum);
                            fi[index].SetValue(t_object, tmpEnum);
                        }
                        // j follows the position, so a source [a, b] with only a cloneable becomes
                        // [a', b] in the copy.
                        foreach (object thisEnum in tmpData)
                        {
                            member = thisEnum.GetType().GetInterface("ICloneable", true);
                            if (member != null)
                            {
                                // 元素是可克隆的，则调用元素的克隆方法
                                ICloneable thisCloneable = (ICloneable)thisEnum;
                                tmpEnum[j] = thisCloneable.Clone();
                            }
                            j++;
                        }
                    }
                    else if (memberDic != null && tmpData != null)
                    {
                        IDictionary tmpDictionary = (IDictionary)fi[index].GetValue(t_object);
                        // Same sharing check as for lists: a dictionary copied by reference is
                        // rebuilt with the same keys and values.
                        if (ReferenceEquals(tmpDictionary, tmpData))
                        {
                            tmpDictionary = (IDictionary)Activator.CreateInstance(tmpData.GetType());
                            foreach (DictionaryEntry thisItem in tmpData)
                                tmpDictionary.Add(thisItem.Key, thisItem.Value);
                            fi[index].SetValue(t_object, tmpDictionary);
                        }
                        j = 0;
                        // Values are replaced by key, so keys always stay shared and only
                        // cloneable values become new objects.
                        foreach (DictionaryEntry thisItem in tmpData)
                        {
                            member = thisItem.Value.GetType().GetInterface("ICloneable", true);
                            if (member != null)
                            {
                                // 元素是可克隆的，则调用元素的克隆方法
                                ICloneable thisCloneable = (ICloneable)thisItem.Value;
                                // The assignment goes to the copy's dictionary, not the one
                                // being enumerated.
                                tmpDictionary[thisItem.Key] = thisCloneable.Clone();
                            }
                            j++;
                        }
                    }
                }
                index++;
            }

            return t_object;
        }
    }
}
