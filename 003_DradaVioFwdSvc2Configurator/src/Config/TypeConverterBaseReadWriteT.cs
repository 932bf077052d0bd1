/*
 * Supplies a type converter base that locks or unlocks some properties of an IReadWrite object as
 * its read-only mode changes. On the first GetProperties call for an object, it wraps every
 * property tagged with ReadWriteAttribute in a ReadWritePropertyDescriptor, caches the collection
 * on the object and subscribes to its ReadOnlyManagement event. Every later GetProperties call,
 * and every raised event, runs OnReadOnlyModeChanged, which sets each wrapper's flag from the
 * current mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.Config
{
	/// <summary>
	/// Base clase for TypeConverters 
	/// </summary>
	public abstract class TypeConverterBaseReadWriteT<From, To> : CommonRuntime.Generic.TypeConverterBaseT<From, To> where From : IReadWrite
	{
		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			// Properties are offered only for the edited object itself, not when the converter is
			// asked on behalf of a property inside it.
			return (context != null) && (context.PropertyDescriptor == null);
		}

		public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, System.Attribute[] attributes )
		{
			// The object comes from value, or from context.Instance when value is null. Its cached
			// Properties also serves as a once-only guard, so subscribing and wrapping happen only
			// on the first call for that object.
			IReadWrite cfg = (IReadWrite)(value ?? context.Instance);

			// dynamic initialation of the properties
			if (cfg.Properties == null)
			{
				// subscribe
				cfg.ReadOnlyManagement += OnReadOnlyModeChanged;

				// for initialization we use collection from built-in ExpandableObjectConverter
				ExpandableObjectConverter eoc = new ExpandableObjectConverter();
				List<PropertyDescriptor> pds = new List<PropertyDescriptor>();

				ReadWriteAttribute readOnly = new ReadWriteAttribute( false ); // property that are readonly when cfg.ReadOnly is false
				ReadWriteAttribute readWrite = new ReadWriteAttribute( true ); // property that are readonly when cfg.ReadOnly is true

				PropertyDescriptorCollection pdc = eoc.GetProperties( context, cfg, attributes );
				foreach (PropertyDescriptor pd in pdc)
				{
					PropertyDescriptor p;

					// A property tagged ReadWrite(false) starts editable and one tagged
					// ReadWrite(true) starts locked; untagged properties keep their own descriptor
					// and never change mode.
					if (pd.Attributes.Matches( readOnly ))  // property that are readonly when cfg.ReadOnly is false
						p = new ReadWritePropertyDescriptor( pd, false );
					else if (pd.Attributes.Matches( readWrite ))    // property that are readonly when cfg.ReadOnly is true
						p = new ReadWritePropertyDescriptor( pd, true );
					else // another properties, skip
						p = pd;

					pds.Add( p );
				}

				cfg.Properties = new PropertyDescriptorCollection( pds.ToArray() );
			}

			// update current mode for properies
			OnReadOnlyModeChanged( cfg, new ReadWriteEventArgs( cfg.ReadOnly ) );

			return cfg.Properties;
		}

		/// <summary>
		/// The flag is applied per tag: when the mode is read-only, ReadWrite(false) properties
		/// become locked and ReadWrite(true) properties become editable; when it is not read-only,
		/// the reverse holds.
		/// </summary>
		void OnReadOnlyModeChanged( object sender, ReadWriteEventArgs e )
		{
			// these variables are used as keys for collections search
			ReadWriteAttribute readOnly = new ReadWriteAttribute( false );
			ReadWriteAttribute readWrite = new ReadWriteAttribute( true );

			IReadWrite cfg = (IReadWrite)sender;
			foreach (PropertyDescriptor pd in cfg.Properties)
			{
				ReadWritePropertyDescriptor rwpd = pd as ReadWritePropertyDescriptor;
				if (rwpd != null)
				{
					if (rwpd.Attributes.Matches( readOnly ))    // property that are readonly when cfg.ReadOnly is false
						rwpd.ReadOnly = e.ReadOnly;
					else if (rwpd.Attributes.Matches( readWrite ))  // property that are readonly when cfg.ReadOnly is true
						rwpd.ReadOnly = !e.ReadOnly;
				}
			}
		}

		#region class ReadWritePropertyDescriptor

		/// <summary>
		/// Wraps a descriptor and forwards all value access to it, adding only a switchable
		/// read-only flag that OnReadOnlyModeChanged sets.
		/// </summary>
		internal class ReadWritePropertyDescriptor : PropertyDescriptor
		{
			readonly PropertyDescriptor _pd;
			bool _readOnly;

			public ReadWritePropertyDescriptor( PropertyDescriptor pd, bool readOnly )
				: base( pd )
			{
				_pd = pd;
				_readOnly = readOnly;
			}

			public override bool CanResetValue( object component )
			{
				return _pd.CanResetValue( component );
			}

			public override object GetValue( object component )
			{
				return _pd.GetValue( component );
			}

			public override void ResetValue( object component )
			{
				_pd.ResetValue( component );
			}

			public override void SetValue( object component, object value )
			{
				_pd.SetValue( component, value );
			}

			public override bool ShouldSerializeValue( object component )
			{
				return _pd.ShouldSerializeValue( component );
			}

			public override Type ComponentType
			{
				get { return _pd.ComponentType; }
			}

			public override bool IsReadOnly
			{
				// The wrapped descriptor's own read-only state always wins, so a property it
				// reports as read-only stays locked whatever the mode.
				get { return _pd.IsReadOnly || _readOnly; }
			}

			/// <summary>
			/// Write-only; the combined value is read through IsReadOnly.
			/// </summary>
			public bool ReadOnly
			{
				set { _readOnly = value; }
			}

			public override Type PropertyType
			{
				get { return _pd.PropertyType; }
			}

		}

		#endregion
	}
}
