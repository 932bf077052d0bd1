/*
 * Lets a property grid edit a list as a fixed set of yes/no entries, one for each candidate value.
 * GetProperties asks the derived class for the candidates, based on the list's element type, and
 * wraps each in an ItemPropertyDescriptor named by GetDisplayedValue. Reading an entry tells
 * whether the list contains the value, and writing it adds or removes the value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Reflection;

namespace DradaVio.FwdSvc2.Configurator.Generic
{
    internal abstract class ExpandableListTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Bool-typed descriptor bound to one candidate value; setting it to true adds the value
        /// only when it is absent, so setting true twice adds no duplicate, and setting it to false
        /// removes the value.
        /// </summary>
        private class ItemPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private readonly object _value;

            public ItemPropertyDescriptor(Type componentType, object value, object displayValue)
                : base(componentType, displayValue.ToString(), typeof(bool))
            {
                _value = value;
            }

            public override object GetValue(object component)
            {
                IList list = (IList)component;
                return list.Contains(_value);
            }

            public override void SetValue(object component, object value)
            {
                IList list = (IList)component;
                bool flag = (bool)value;
                if (flag)
                {
                    if (!list.Contains(_value))
                        list.Add(_value);
                }
                else
                    list.Remove(_value);
            }
        }

        protected abstract Array GetValueList(Type itemType);

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            List<PropertyDescriptor> propertyDescriptors = new List<PropertyDescriptor>();
            Type itemType = GetCollectionItemType(value);
            Array valueList = GetValueList(itemType);
            foreach (object o in valueList)
            {
                propertyDescriptors.Add(new ItemPropertyDescriptor(value.GetType(), o, GetDisplayedValue(o)));
            }
            return new PropertyDescriptorCollection(propertyDescriptors.ToArray());
        }

        protected virtual object GetDisplayedValue(object o)
        {
            return o;
        }

        /// <summary>
        /// Uses the type of the first public instance property named Item or Items, which for a
        /// list class is normally its indexer, such as DayOfWeek for a
        /// BindingList&lt;DayOfWeek&gt;; falls back to object when none is found.
        /// </summary>
        private static Type GetCollectionItemType(object collection)
        {
            PropertyInfo[] pis = TypeDescriptor.GetReflectionType(collection.GetType()).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < pis.Length; i++)
            {
                if (pis[i].Name.Equals("Item") || pis[i].Name.Equals("Items"))
                    return pis[i].PropertyType;
            }
            return typeof(object);
        }
    }
}
