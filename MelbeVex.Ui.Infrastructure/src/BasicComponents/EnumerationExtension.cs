using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Markup;

namespace MelbeVex.Ui.Infrastructure.BasicComponents
{
    /// <summary>
    ///     Dieser Markup-Extension ermöglicht das Einfügen von Enums in ein Steuerelement der XAML-Oberfläche.
    /// </summary>
    public class EnumerationExtension : MarkupExtension
    {
        private Type _enumType;

        /// <summary>
        ///     Ermöglicht die Festlegung des Enum-Typs des aktuellen Markup-Extensions (Getter). Die Zuweisung erfolgt im
        ///     Konstruktor. Dieser Getter ist öffentlich und eignet sich zum Databinding als Argument im Fluent-API.
        /// </summary>
        public Type EnumType
        {
            get => _enumType;
            private set
            {
                // Assigning the same type again is a no-op and skips validation.
                if (_enumType == value)
                {
                    return;
                }

                // Nullable enum types pass the check, and the underlying enum type
                // is what gets stored.
                var enumType = Nullable.GetUnderlyingType(value) ?? value;

                if (!enumType.IsEnum)
                {
                    // Raised when the XAML is loaded, so a wrong type surfaces at view creation.
                    throw new ArgumentException("Type must be an Enum.");
                }

                _enumType = enumType;
            }
        }

        public EnumerationExtension(Type enumType)
        {
            // Null is rejected here, so the setter never hands null to Nullable.GetUnderlyingType.
            EnumType = enumType ?? throw new ArgumentNullException(nameof(enumType));
        }

        /// <summary>
        ///     Bei der Implementierung in einer abgeleiteten Klasse wird ein Wert zurückgegeben, der von der Erweiterung für
        ///     das Ziel bereitgestellt wird.
        /// </summary>
        /// <returns>
        ///     Der Objektwert, der vom <see cref="T:System.Windows.Markup.MarkupExtension" /> bereitgestellt wird.
        /// </returns>
        /// <param name="serviceProvider">Objekt, das Services bereitstellen kann.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // One EnumerationMember per declared value, ordered by underlying value as
            // Enum.GetValues returns them.
            return Enum.GetValues(EnumType)
                       .Cast<object>()
                       .Select(enumValue => new EnumerationMember
                       {
                           Value = enumValue,
                           IntValue = Convert.ToInt32(enumValue),
                           Key = Enum.GetName(EnumType, enumValue),
                           Description = GetDescription(enumValue)
                       })
                       .ToArray();
        }

        /// <summary>
        ///     Ermittelt die Beschreibung (aus der <see cref="DescriptionAttribute" />) des übergebenen Enum-Wertes.
        /// </summary>
        /// <param name="enumValue">Enum-Wert</param>
        /// <returns>Beschreibung (besser Übersetzung) des Enum-Wertes.</returns>
        private static string GetDescription(object enumValue)
        {
            // Falls back to the split member name when no DescriptionAttribute is present.
            var description = ((Enum)enumValue).Description();
            return description;
        }

        /// <summary>
        ///     Eigenschaft für die Verwaltung eines jeden Wert-Elementes.
        /// </summary>
        public class EnumerationMember
        {
            /// <summary>
            ///     Beschreibung des Eintrages
            /// </summary>
            public string Description { get; set; }

            /// <summary>
            ///     Int-Repräsentation des Eintrages
            /// </summary>
            public int IntValue { get; set; }

            /// <summary>
            ///     Schlüssel des Eintrages
            /// </summary>
            public string Key { get; set; }

            /// <summary>
            ///     Wert des Eintrages.
            /// </summary>
            public object Value { get; set; }
        }
    }
}
