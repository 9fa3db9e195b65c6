/*
 * Declares attributes and flag enums that only describe code for analysis tools and carry no
 * run-time behaviour; Requisite.OnPropertyChanged is one member marked with them. The enums marked
 * [Flags] are bit sets meant to be combined with bitwise OR. The two implicit-use attributes
 * simply keep whichever kind and target flags their constructor received in read-only properties.
 */
using System;

namespace GalraRo.Instalador.Annotations {
    /// <summary>
    /// Indicates that method is pure LINQ method, with postponed enumeration (like Enumerable.Select,
    /// .Where).
    /// This annotation allows inference of [InstantHandle] annotation for parameters
    /// of delegate type by analyzing LINQ method chains.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class LinqTunnelAttribute : Attribute {
    }

    /// <summary>
    /// Provides a value for the ImplicitUseAttribute to signal that
    /// elements of an enumeration will be used implicitly.	
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags {
        /// <summary>
        /// Default refers to Itself before it is declared, which enum members may do, so Default
        /// equals 1; WithMembers is Itself + Members, i.e. 1 + 2 = 3, the same bits as Itself |
        /// Members.
        /// </summary>
        Default = Itself,
        /// <summary>
        /// Class or method will have all it's members marked as used.
        /// </summary>
        Itself = 1,
        /// <summary>
        /// Enum constants will be marked as used.
        /// </summary>
        Members = 2,
        /// <summary>
        /// Marks both the class and it's members as used.
        /// </summary>
        WithMembers = Itself + Members
    }

    /// <summary>
    /// Unlike the neighbouring enums this one is not [Flags]: its values 0 to 3 are separate
    /// choices and are not meant to be combined.
    /// </summary>
    public enum AssertionConditionType {
        /// <summary>
        /// Indicates that the marked parameter should be evaluated to true.
        /// </summary>
        IS_TRUE = 0,
        /// <summary>
        /// Indicates that the marked parameter should be evaluated to false.
        /// </summary>
        IS_FALSE = 1,
        /// <summary>
        /// Indicates that the marked parameter should be evaluated to null value.
        /// </summary>
        IS_NULL = 2,
        /// <summary>
        /// Indicates that the marked parameter should be evaluated to not null value.
        /// </summary>
        IS_NOT_NULL = 3,
    }

    /// <summary>
    /// Indicates the type of parameter usage supported by the framework.
    /// When a class or a method have 'Children' as usage type then all derived classes or methods 
    /// will also have the specified usage type implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags {
        /// <summary>
        /// Default combines Access, Assign and InstantiatedWithFixedConstructorSignature, so its
        /// value is 1 | 2 | 4 = 7; InstantiatedNoFixedConstructorSignature (8) is left out of it.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>
        /// Only entity marked with attribute considered used
        /// </summary>
        Access = 1,
        /// <summary>
        /// Indicates that the attribute was applied to a method or a class that is used in the codebase
        /// </summary>
        Assign = 2,
        /// <summary>
        /// Indicates that the attribute was applied to a class and that the class will be Instantiated
        /// with fixed constructor signature (i.e. attribute constructor in theory).
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>
        /// Indicates that the attribute was applied to a class and that the class will be Instantiated
        /// without constructor arguments.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    /// Specify which kind of elements should be implicitly used (marked as such with ReSharper
    /// icon on gutter margin) through usage of associated attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Method)]
    public sealed class ImplicitUseAttribute : Attribute {
        /// <summary>
        /// With the parameterless constructor both properties stay at 0, which matches no named
        /// member of either enum, not even Default.
        /// </summary>
        public ImplicitUseAttribute(){}
        public ImplicitUseAttribute(ImplicitUseKindFlags useKindFlags) {
            UseKindFlags = useKindFlags;
        }
        public ImplicitUseAttribute(ImplicitUseTargetFlags targetFlags) {
            TargetFlags = targetFlags;
        }
        public ImplicitUseAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags) {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }
        /// <summary>
        /// The setters are private, so these values are fixed once a constructor has run.
        /// </summary>
        public ImplicitUseKindFlags UseKindFlags { get; private set; }
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }

    /// <summary>
    /// A bare marker with no members, so its meaning comes only from where it is applied.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class NotNullAttribute : Attribute {
    }

    /// <summary>
    /// Indicates that the method raises PropertyChanged for the property named by its argument.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute {
    }

    /// <summary>
    /// The values are bits: UpdatedContent is ModifyExistingContent | 4, i.e. 2 | 4 = 6, so testing
    /// UpdatedContent for the ModifyExistingContent bit also succeeds.
    /// </summary>
    [Flags]
    public enum CollectionAccessType {
		/// <summary>Indicating that target collection is not accessed in any manner.</summary>
        None = 0,
		/// <summary>Indicating that target collection is being read from (e.g., iterated, copied into another collection).</summary>
        Read = 1,
        /// <summary>
		/// Indicating that target collection is being modified (e.g. items added, removed) but its own content stays unchanged.
		/// </summary>
        ModifyExistingContent = 2,
        /// <summary>Indicating that target collection is being initialized or its own content is being modified in any other way.</summary>
        UpdatedContent = ModifyExistingContent | 4
    }

    /// <summary>
    /// Same constructors and flag properties as ImplicitUseAttribute, but it may be placed on
    /// methods, parameters and properties instead of classes, fields and methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class UsedImplicitlyAttribute : Attribute {
        /// <summary>
        /// Leaves UseKindFlags and TargetFlags at 0 rather than at their Default members.
        /// </summary>
        public UsedImplicitlyAttribute() {}
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags)
        {
            UseKindFlags = useKindFlags;
        }
        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
        {
            TargetFlags = targetFlags; 
        }
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags) {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }
        public ImplicitUseKindFlags UseKindFlags { get; private set; }
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }
}
