/*
 * Holds render material settings, each wrapped in a MaterialVar that remembers whether it was ever
 * assigned. The constructor walks the public instance fields by reflection and gives every
 * MaterialVar<> field a fresh unset instance named after that field. CompareTo walks the same
 * fields, compares each pair that is IComparable and non-null in both materials, and returns the
 * first nonzero result, so a set value sorts ahead of an unset one field by field. MaterialVar
 * also writes and reads its value and set flag through custom serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;

namespace Dratavex.Materials
{
    [Serializable]
    public class Material : IComparable
    {
        #region Nested_Structures
        [Serializable]
        public struct MaterialColour : IComparable
        {
            public byte R, G, B, A;

            #region Interfaces
            /// <summary>
            /// Orders colours by channel priority R, then G, then B, then A; for example
            /// (10,20,0,0) against (10,5,255,0) ties on R and returns a positive result from G.
            /// </summary>
            public int CompareTo(object obj)
            {
                // Unboxing cast: a null obj throws NullReferenceException and an object that is
                // not a MaterialColour throws InvalidCastException.
                MaterialColour colourB = (MaterialColour)obj;

                if (R != colourB.R)
                    return R.CompareTo(colourB.R);
                else if (G != colourB.G)
                    return G.CompareTo(colourB.G);
                else if (B != colourB.B)
                    return B.CompareTo(colourB.B);
                else if (A != colourB.A)
                    return A.CompareTo(colourB.A);
                else
                    return 0;
            }
            #endregion
        }

        /// <summary>
        /// Wraps one setting so that an assigned value can be told apart from default(T); the
        /// IComparable constraint lets CompareTo defer to the value itself when both sides are set.
        /// </summary>
        [Serializable]
        public class MaterialVar<T> : ISerializable, IComparable where T : IComparable	// T may not be less than zero so have to use IComparable
        {
            private T internalValue;

            /// <summary>
            /// The value stays default(T) and IsSet stays false until Value is assigned.
            /// </summary>
            public MaterialVar(string name)
            {
                Name = name;
            }

            /// <summary>
            /// Deserialization constructor; it restores only the value and the set flag, using the
            /// same key names that GetObjectData writes.
            /// </summary>
            protected MaterialVar(SerializationInfo info, StreamingContext context)
            {
                internalValue = (T)info.GetValue("internalValue", typeof(T));
                IsSet = info.GetBoolean("isSet");
            }

            #region Members
            private bool isSet;
            public bool IsSet
            {
                get { return isSet; }
                private set { isSet = value; }
            }

            private string name;
            public string Name
            {
                get
                {
                    return name;
                }
                private set
                {
                    name = value;
                }
            }
            #endregion

            #region Interfaces
            public int CompareTo(object obj)
            {
                // If obj is null or not a MaterialVar<T> of the same T, matVarB is null and the
                // IsSet check below throws NullReferenceException.
                MaterialVar<T> matVarB = obj as MaterialVar<T>;

                // A set value sorts before any unset value. Two unset values compare equal.
                if (IsSet && matVarB.IsSet)
                    return internalValue.CompareTo(matVarB.internalValue);
                else if (IsSet)
                    return -1;
                else if (matVarB.IsSet)
                    return 1;
                else
                    return 0;
            }
            #endregion

            public T Value
            {
                get
                {
                    return internalValue;
                }
                set
                {
                    // Any assignment, even of default(T), marks the variable as set.
                    internalValue = value;
                    IsSet = true;
                }
            }

            public override string ToString()
            {
 	             return internalValue.ToString();
            }

            //
            // Summary:
            //     Populates a System.Runtime.Serialization.SerializationInfo with the data needed
            //     to serialize the target object.
            //
            // Parameters:
            //   info:
            //     The System.Runtime.Serialization.SerializationInfo to populate with data.
            //
            //   context:
            //     The destination (see System.Runtime.Serialization.StreamingContext) for this
            //     serialization.
            //
            // Exceptions:
            //   System.Security.SecurityException:
            //     The caller does not have the required permission.
            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // These key names must match the reads in the deserialization constructor.
                info.AddValue("internalValue", internalValue);
                info.AddValue("isSet", IsSet);
            }
        }
        #endregion

        /// <summary>
        /// Creates every variable unset, each named after its field.
        /// </summary>
        public Material()
        {
            foreach (FieldInfo fieldInfo in typeof(Material).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Activator.CreateInstance passes the field name to the MaterialVar(string)
                // constructor; Name and Subclass are plain strings and are left null here.
                if (fieldInfo.FieldType.IsGenericType && fieldInfo.FieldType.GetGenericTypeDefinition() == typeof(MaterialVar<>))
                    fieldInfo.SetValue(this, Activator.CreateInstance(fieldInfo.FieldType, fieldInfo.Name));
            }
        }

        #region Interfaces
        public int CompareTo(object obj)
        {
            Material matB = (Material)obj;

            FieldInfo [] objFieldInfo = typeof(Material).GetFields(BindingFlags.Public | BindingFlags.Instance);

            for (int fieldIndex = 0; fieldIndex < objFieldInfo.Length; fieldIndex++)
            {
                int comparisonOfFields;
                FieldInfo fieldInfo = objFieldInfo[fieldIndex];

                // MaterialVar and string both implement IComparable; a field that is null in
                // either material is skipped, so a null Name never decides the order.
                IComparable fieldValueA = fieldInfo.GetValue(this) as IComparable;
                IComparable fieldValueB = fieldInfo.GetValue(matB) as IComparable;

                if (null == fieldValueA ||
                    null == fieldValueB)
                    continue;

                // The first field that differs decides the result, so fields earlier in reflection
                // order take priority over later ones.
                if (0 != (comparisonOfFields = fieldValueA.CompareTo(fieldValueB)))
                    return comparisonOfFields;
            }

            return 0;
        }
        #endregion

        public string Name;

        public string Subclass;

        public MaterialVar<Texture> TextureMap;

        public MaterialVar<Texture> NormalMap;

        public MaterialVar<bool> VertexColour;
        // If true then the mesh must contain vertex colours otherwise an error will occur

        public MaterialVar<bool> Lit;

        // Vertex
        public MaterialVar<string> VertexShader;

        // Pixel
        public MaterialVar<string> PixelShader;

        // Lighting
        public MaterialVar<FillMode> FillMode;
        public MaterialVar<BlendMode> AlphaBlend;
        public MaterialVar<BlendComparison> AlphaFunc;
        public MaterialVar<int> AlphaTest;
        public MaterialVar<bool> Zwrites;
        public MaterialVar<bool> Zenable;
        public MaterialVar<CullMode> CullMode;
        public MaterialVar<float> PointSize;
        public MaterialVar<float> DepthBias;

        // Shading
        public MaterialVar<MaterialColour> Ambient;
        public MaterialVar<MaterialColour> Diffuse;
        public MaterialVar<MaterialColour> Specular;
        public MaterialVar<MaterialColour> Emissive;
        public MaterialVar<float> SpecularPower;
        public MaterialVar<float> Transparency;

        // Collision
        public MaterialVar<bool> Collision;

        // Fog
        public MaterialVar<bool> Fog;
        public MaterialVar<MaterialColour> FogColour;
        public MaterialVar<float> FogStartDistance;
        public MaterialVar<float> FogEndDistance;
    }
}
