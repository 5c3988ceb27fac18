/*
 * Collects mapping steps for a data transport object and turns them into one delegate that applies
 * them, in the order they were registered, to an existing item or to a fresh instance. Every Map
 * method wraps its work in a closure and passes it to MapUnchecked, so nothing is read, trimmed or
 * written until the delegate runs. String values are checked against maximum lengths that XmiInfo
 * looks up by the key "Type_Property". List additions all go through AddListRespectLimitation.
 * That method replaces an entry with the same computed identifier, and it skips and logs an item
 * that would push the list past its bound.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.ServiceContract;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataImport.Builders
{
  /// <summary>
  /// The new() constraint exists for CreateNew. One builder can be reused for many items, because
  /// the steps hold no per-item state apart from the item passed in.
  /// </summary>
  public class MappingDelegateBuilder<TDataTransportType> where TDataTransportType : IDataTransportType, new()
  {
    /// <summary>
    /// The steps run in insertion order, so a later step sees the changes made by earlier ones.
    /// </summary>
    private readonly System.Collections.Generic.List<Action<TDataTransportType>> _steps;
    private readonly ILoggingApplicationHandler _loggingApplicationHandler;
    /// <summary>
    /// IsMatch searches anywhere in the name, so "OrderId" matches through "rderId". "Id" alone
    /// does not match, because at least one lowercase letter must come before it, and "OrderID"
    /// does not match either.
    /// </summary>
    private readonly Regex _idRegex = new Regex("[a-z]+Id$", RegexOptions.Compiled);

    static readonly ConcurrentDictionary<string, int?> StringLimitations = new ConcurrentDictionary<string, int?>();
    static readonly ConcurrentDictionary<string, int?> ListBoundLimitations = new ConcurrentDictionary<string, int?>();

    public MappingDelegateBuilder(ILoggingApplicationHandler loggingApplicationHandler)
    {
      _steps = new System.Collections.Generic.List<Action<TDataTransportType>>();
      _loggingApplicationHandler = loggingApplicationHandler;
    }

    /// <summary>
    /// The selector's body is cast to MemberExpression and its member to PropertyInfo when the step
    /// runs, not when it is registered. A selector that is not a plain property access therefore
    /// fails only during the update.
    /// </summary>
    public MappingDelegateBuilder<TDataTransportType> MapString(System.Linq.Expressions.Expression<System.Func<TDataTransportType, string>> propertySelector, string value)
    {
      return MapUnchecked(obj =>
        {
          var pSE = (MemberExpression) propertySelector.Body;
          // This is the static type of the expression the property is read from, such as the
          // transport type for x => x.Name, and it forms the first half of the limit key.
          string sType = pSE.Expression.Type.Name;
          PropertyInfo pInfo = (PropertyInfo) pSE.Member;


          // A null value skips the length check and is written as null.
          if (pInfo.PropertyType==typeof(string) && value != null)
          {
            var strValue = value;
            var sProp = pInfo.Name;
            var stringMaxLength = GetStringLengthLimitation(sType, sProp);
            // Example: with a limit of 5, the 8-character value "abcdefgh" becomes "abcde" on a
            // property such as "Label". On a property such as "ProductId" it throws instead.
            if (stringMaxLength != null && strValue.Length > stringMaxLength.Value)
            {

              if (_idRegex.IsMatch(sProp))
              {
                // The exception escapes the step. The foreach in CreateUpdateDelegate then stops,
                // so any later steps are not applied to this item.
                throw new Exception($"{sType}.{sProp} is limited to {stringMaxLength.Value} chars but mapping is about to set string length {strValue.Length}.");
              }
              else
              {
                _loggingApplicationHandler.Warn($"String limitation ({stringMaxLength.Value}) was infringed (with {strValue.Length}) and shortened to max length { " "} while importing into type {sType}.{pInfo.Name} the value {strValue}.");
                SetValue(obj, propertySelector, strValue.Substring(0, stringMaxLength.Value));
              }
            }
            else
            {
              SetValue(obj, propertySelector, value);
            }
          }
          else
          {
            SetValue(obj, propertySelector, value);
          }
        }
      );
    }
    
    /// <summary>
    /// The .Value of each wrapper argument is read only when the step runs. A null value is left as
    /// it is and is not length-checked.
    /// </summary>
    public MappingDelegateBuilder<TDataTransportType> MapListBaseExtension(System.Linq.Expressions.Expression<System.Func<TDataTransportType, System.Collections.Generic.IList<BaseExtension>>> propertySelector, BaseCode baseCode, BaseType baseType,
      BaseUnit baseUnit, BaseValue baseValue)
    {
      return MapUnchecked(obj =>
      {
        
        var be = new Dictionary<string,string>
        {
          {"Code", baseCode.Value},
          {"Type", baseType.Value},
          {"Unit", baseUnit.Value},
          {"Value", baseValue.Value},
        };
        // The keys are copied to an array because the loop writes truncated values back into the
        // same dictionary.
        foreach (var key in be.Keys.ToArray())
        {
          var stringMaxLength = GetStringLengthLimitation(nameof(DradeZa.Feed.ServiceContract.BaseExtension), key);
          var currentValue = be[key];
          if (stringMaxLength != null && currentValue != null && currentValue.Length > stringMaxLength.Value)
          {
            _loggingApplicationHandler.Warn($"String limitation ({stringMaxLength.Value}) was infringed (with {currentValue.Length}) and shortened to max length { " "} while importing into type {nameof(DradeZa.Feed.ServiceContract.BaseExtension)}.{key} the value {currentValue}.");
            currentValue = currentValue.Substring(0, stringMaxLength.Value);
            be[key] = currentValue;
          }
        }
        var item = new DradeZa.Feed.ServiceContract.BaseExtension
          {
            Code = be["Code"],
            Type = be["Type"],
            Unit = be["Unit"],
            Value = be["Value"]
          };

        // The selector is compiled again every time the step runs. It must return an existing
        // list, since the new item is added to that instance and not assigned.
        var list = propertySelector.Compile().Invoke(obj);
        // The member taken from the selector keys the list-length limit under its declaring type's
        // name.
        AddListRespectLimitation(list, item, ((MemberExpression) propertySelector.Body).Member);
      }
      );
    }

    /// <summary>
    /// Unlike the other overloads, this one trims the caller's item in place and adds that same
    /// instance. Running the delegate again passes the same object, and the identifier match in
    /// AddListRespectLimitation replaces it.
    /// </summary>
    public MappingDelegateBuilder<TDataTransportType> MapListBaseExtension(System.Linq.Expressions.Expression<System.Func<TDataTransportType, System.Collections.Generic.IList<BaseExtension>>> propertySelector, BaseExtension item)
    {
      return MapUnchecked(obj =>
        {
          // Every public string property of the type is checked. A property added later to that
          // type is covered without changing this method.
          var stringProperties = typeof(DradeZa.Feed.ServiceContract.BaseExtension).GetProperties().Where(p => p.PropertyType == typeof(string));
          foreach (var stringProperty in stringProperties)
          {
            var stringMaxLength = GetStringLengthLimitation(nameof(DradeZa.Feed.ServiceContract.BaseExtension), stringProperty.Name);
            var value = (string) stringProperty.GetValue(item);
            if (stringMaxLength != null && value != null && value.Length > stringMaxLength.Value)
            {
              _loggingApplicationHandler.Warn($"String limitation ({stringMaxLength.Value}) was infringed (with {value.Length}) and shortened to max length { " "} while importing into type {nameof(DradeZa.Feed.ServiceContract.BaseExtension)}.{stringProperty.Name} the value {value}.");
              value = value.Substring(0, stringMaxLength.Value);
              stringProperty.SetValue(item, value);
            }
          }

          var list = propertySelector.Compile().Invoke(obj);
          AddListRespectLimitation(list, item, ((MemberExpression) propertySelector.Body).Member);
        }
      );
    }

    public MappingDelegateBuilder<TDataTransportType> MapListBaseTemperature(System.Linq.Expressions.Expression<System.Func<TDataTransportType, System.Collections.Generic.IList<BaseTemperature>>> propertySelector, BaseTemperatureCodeKind code, BaseTemperatureUnitKind unit, BaseValue baseValue, string pos)
    {
      // Code and Unit are enum values and take no length check. Only Value and Pos are checked.
      return MapUnchecked(obj =>
      {
        var item = new DradeZa.Feed.ServiceContract.BaseTemperature
        {
          Code = code,
          Unit = unit,
        };

        var be = new Dictionary<string, string>
        {
          {"Value", baseValue.Value},
          {"Pos", pos ?? ""},
        };
        foreach (var key in be.Keys.ToArray())
        {
          var stringMaxLength = GetStringLengthLimitation(nameof(DradeZa.Feed.ServiceContract.BaseTemperature), key);
          var currentValue = be[key];
          if (stringMaxLength != null && currentValue != null && currentValue.Length > stringMaxLength.Value)
          {
            _loggingApplicationHandler.Warn($"String limitation ({stringMaxLength.Value}) was infringed (with {currentValue.Length}) and shortened to max length { " "} while importing into type {nameof(DradeZa.Feed.ServiceContract.BaseTemperature)}.{key} the value {currentValue}.");
            currentValue = currentValue.Substring(0, stringMaxLength.Value);
            be[key] = currentValue;
          }
        }
        item.Value = be["Value"];
        item.Pos = be["Pos"];

        var list = propertySelector.Compile().Invoke(obj);
        AddListRespectLimitation(list, item, ((MemberExpression) propertySelector.Body).Member);
      }
      );
    }
    
    public MappingDelegateBuilder<TDataTransportType> MapListBaseCodeDescription(System.Linq.Expressions.Expression<System.Func<TDataTransportType, System.Collections.Generic.IList<BaseCodeDescription>>> propertySelector, BaseCode baseCode, string description)
    {
      // This works like the BaseExtension overload, with only Code and Description checked.
      return MapUnchecked(obj =>
        {
          var be = new Dictionary<string,string>
          {
            {"Code", baseCode.Value},
            {"Description", description},
          };
          foreach (var key in be.Keys.ToArray())
          {
            var stringMaxLength = GetStringLengthLimitation(nameof(DradeZa.Feed.ServiceContract.BaseCodeDescription), key);
            var currentValue = be[key];
            if (stringMaxLength != null && currentValue != null && currentValue.Length > stringMaxLength.Value)
            {
              _loggingApplicationHandler.Warn($"String limitation ({stringMaxLength.Value}) was infringed (with {currentValue.Length}) and shortened to max length { " "} while importing into type {nameof(DradeZa.Feed.ServiceContract.BaseCodeDescription)}.{key} the value {currentValue}.");
              currentValue = currentValue.Substring(0, stringMaxLength.Value);
              be[key] = currentValue;
            }
          }
          var item = new DradeZa.Feed.ServiceContract.BaseCodeDescription
          {
            Code = be["Code"],
            Description = be["Description"],
          };

          var list = propertySelector.Compile().Invoke(obj);
          AddListRespectLimitation(list, item, ((MemberExpression) propertySelector.Body).Member);
        }
      );
    }
    
    public MappingDelegateBuilder<TDataTransportType> MapListBaseUnitValue(System.Linq.Expressions.Expression<System.Func<TDataTransportType, System.Collections.Generic.IList<BaseUnitValue>>> propertySelector, BaseUnit baseUnit, BaseValue baseValue)
    {
      // Only Unit and Value are checked here, and null values pass unchanged.
      return MapUnchecked(obj =>
      {
        
        var be = new Dictionary<string,string>
        {
          {"Unit", baseUnit.Value},
          {"Value", baseValue.Value},
        };
        foreach (var key in be.Keys.ToArray())
        {
          var stringMaxLength = GetStringLengthLimitation(nameof(DradeZa.Feed.ServiceContract.BaseUnitValue), key);
          var currentValue = be[key];
          if (stringMaxLength != null && currentValue != null && currentValue.Length > stringMaxLength.Value)
          {
            _loggingApplicationHandler.Warn($"String limitation ({stringMaxLength.Value}) was infringed (with {currentValue.Length}) and shortened to max length { " "} while importing into type {nameof(DradeZa.Feed.ServiceContract.BaseUnitValue)}.{key} the value {currentValue}.");
            currentValue = currentValue.Substring(0, stringMaxLength.Value);
            be[key] = currentValue;
          }
        }
        var item = new DradeZa.Feed.ServiceContract.BaseUnitValue
        {
          Unit = be["Unit"],
          Value = be["Value"],
        };

        var list = propertySelector.Compile().Invoke(obj);
        AddListRespectLimitation(list, item, ((MemberExpression) propertySelector.Body).Member);
      }
      );
    }

    /// <summary>
    /// This method is intended to be used to map additional name titles only. No other usage has to 
    /// imply that this method is applicable.
    /// </summary>
    public MappingDelegateBuilder<TDataTransportType> MapListBaseAdditionalNameTitle(System.Linq.Expressions.Expression<System.Func<TDataTransportType, System.Collections.Generic.IList<BaseAdditionalNameTitle>>> propertySelector, string code, string shortName, string name, string longName)
    {
      // Code, ShortName, Name and LongName are all taken as raw strings, so the caller's null
      // values pass through unchecked.
      return MapUnchecked(obj =>
      {
        var be = new Dictionary<string, string>
        {
          {"Code", code},
          {"ShortName", shortName},
          {"Name", name},
          {"LongName", longName},
        };
        foreach (var key in be.Keys.ToArray())
        {
          var stringMaxLength = GetStringLengthLimitation(nameof(DradeZa.Feed.ServiceContract.BaseAdditionalNameTitle), key);
          var currentValue = be[key];
          if (stringMaxLength != null && currentValue != null && currentValue.Length > stringMaxLength.Value)
          {
            _loggingApplicationHandler.Warn($"String limitation ({stringMaxLength.Value}) was infringed (with {currentValue.Length}) and shortened to max length { " "} while importing into type {nameof(DradeZa.Feed.ServiceContract.BaseAdditionalNameTitle)}.{key} the value {currentValue}.");
            currentValue = currentValue.Substring(0, stringMaxLength.Value);
            be[key] = currentValue;
          }
        }
        var item = new DradeZa.Feed.ServiceContract.BaseAdditionalNameTitle
        {
          Code = be["Code"],
          ShortName = be["ShortName"],
          Name = be["Name"],
          LongName = be["LongName"],
        };

        var list = propertySelector.Compile().Invoke(obj);
        // The duplicate test compares all four strings after truncation. It runs before the
        // identifier-based replacement, so running the same step twice on one item adds the title
        // only once.
        if (!list.Any(l => l.Code == item.Code && l.Name == item.Name && l.LongName == item.LongName && l.ShortName == item.ShortName))
        {
          AddListRespectLimitation(list, item, ((MemberExpression) propertySelector.Body).Member);
        }
      }
      );
    }
    
    public MappingDelegateBuilder<TDataTransportType> MapListBaseCodeValue(System.Linq.Expressions.Expression<System.Func<TDataTransportType, System.Collections.Generic.IList<BaseCodeValue>>> propertySelector, BaseCode baseCode, BaseValue baseValue)
    {
      // This works like the BaseUnitValue overload, with Code and Value as the checked keys.
      return MapUnchecked(obj =>
        {
          var be = new Dictionary<string, string>
          {
            {"Code", baseCode.Value},
            {"Value", baseValue.Value},
          };
        foreach (var key in be.Keys.ToArray())
        {
          var stringMaxLength = GetStringLengthLimitation(nameof(DradeZa.Feed.ServiceContract.BaseCodeValue), key);
          var currentValue = be[key];
          if (stringMaxLength != null && currentValue != null && currentValue.Length > stringMaxLength.Value)
          {
            _loggingApplicationHandler.Warn($"String limitation ({stringMaxLength.Value}) was infringed (with {currentValue.Length}) and shortened to max length { " "} while importing into type {nameof(DradeZa.Feed.ServiceContract.BaseCodeValue)}.{key} the value {currentValue}.");
            currentValue = currentValue.Substring(0, stringMaxLength.Value);
            be[key] = currentValue;
          }
        }
        var item = new DradeZa.Feed.ServiceContract.BaseCodeValue
        {
          Code = be["Code"],
          Value = be["Value"],
        };

        var list = propertySelector.Compile().Invoke(obj);
        AddListRespectLimitation(list, item, ((MemberExpression) propertySelector.Body).Member);
        }
      );
    }

    /// <summary>
    /// Every other Map method funnels through here. A delegate added directly runs with no length
    /// or list checks. Returning the builder allows calls to be chained.
    /// </summary>
    public MappingDelegateBuilder<TDataTransportType> MapUnchecked(Action<TDataTransportType> mappingDelegate)
    {
      _steps.Add(mappingDelegate);
      return this;
    }

    /// <summary>
    /// The method builds and compiles an assignment lambda (obj, value) =&gt; obj.Prop =
    /// (PropType)value for each call. If the selector body is wrapped in a conversion, the
    /// conversion is unwrapped first so that the assignment targets the member itself.
    /// </summary>
    static void SetValue(TDataTransportType obj, Expression<Func<TDataTransportType, string>> propertySelector, string value)
    {
      var objP = Expression.Parameter(typeof(object));
      var body = (propertySelector.Body as UnaryExpression)?.Operand ?? propertySelector.Body;
      Expression.Lambda<Action<TDataTransportType, object>>(Expression.Assign(body, Expression.Convert(objP, body.Type)), 
        propertySelector.Parameters.Single(), objP).Compile().Invoke(obj, value);
    }

    /// <summary>
    /// The condition is tested when the step runs, against the item as earlier steps have already
    /// changed it, not when the step is registered.
    /// </summary>
    public MappingDelegateBuilder<TDataTransportType> MapIf(Func<TDataTransportType, bool> condition, Action<TDataTransportType> mappingDelegate)
    {
      return MapUnchecked(transportItem =>
      {
        if (condition(transportItem))
        {
          mappingDelegate(transportItem);
        }
      }
      );
    }

    /// <summary>
    /// This registers an ordinary step that calls FilterByPredicate on the list with the given
    /// predicate. For later additions to follow that call, it has to be registered before the Map
    /// calls that fill the same list.
    /// </summary>
    public MappingDelegateBuilder<TDataTransportType> ClearListEntriesBeforeMapping<TList, TItem>(Expression<Func<TDataTransportType, TList>> getList, Predicate<TItem> obsoleteFilterPredicate) where TList : Omg.Types.ISequence<TItem>
    {
      return MapUnchecked(transportItem => getList.Compile().Invoke(transportItem).FilterByPredicate(x => obsoleteFilterPredicate(x)));
    }

    /// <summary>
    /// The same step for a list property typed as the sequence itself, so that the item type is
    /// taken from the property and need not be named.
    /// </summary>
    public MappingDelegateBuilder<TDataTransportType> ClearListEntriesBeforeMapping<TItem>(Expression<Func<TDataTransportType, Omg.Types.ISequence<TItem>>> getList, Predicate<TItem> obsoleteFilterPredicate)
    {
      // This forwards to the two-parameter overload, with the property's own sequence type as the
      // list type.
      return ClearListEntriesBeforeMapping<Omg.Types.ISequence<TItem>, TItem>(getList, obsoleteFilterPredicate);
    }

    /// <summary>
    /// The returned delegate enumerates the builder's live step list. Steps registered after it is
    /// created are also run, and registering a step while it is running makes the enumeration
    /// throw.
    /// </summary>
    public Action<TDataTransportType> CreateUpdateDelegate()
    {
      return item =>
             {
               foreach (var step in _steps)
               {
                 step(item);
               }
             };
    }

    /// <summary>
    /// This creates the item with its parameterless constructor and then applies every registered
    /// step to it.
    /// </summary>
    public TDataTransportType CreateNew()
    {
      var newType = new TDataTransportType();

      CreateUpdateDelegate()(newType);

      return newType;
    }


    /// <summary>
    /// A null result means no limit is known for that key, and callers then keep the string
    /// unchanged.
    /// </summary>
    int? GetStringLengthLimitation(string transportTypeName, string propertyName)
    {
      var limitation = XmiInfo.GetMaxStringLength($"{transportTypeName}_{propertyName}");
      return limitation;
    }

    /// <summary>
    /// The key uses the member's declaring type. For an inherited list property, that is the base
    /// type's name and not the transport type's name.
    /// </summary>
    int? GetListLengthLimitation(MemberInfo member)
    {
      var name = member.Name;
      var limitation = XmiInfo.GetMaxListLength($"{ member.DeclaringType.Name}_{name}");
      return limitation;
    }

    /// <summary>
    /// Example: with a limit of 3 and 3 entries, an item whose identifier matches an entry first
    /// removes that entry, which leaves 2. The planned length is then 3, so the item is appended at
    /// the end. An item with no match gives a planned length of 4, so it is logged and dropped.
    /// </summary>
    void AddListRespectLimitation<T>(IList<T> list, T value, MemberInfo member) where T : IDataTransportType
    {
      var limitation = GetListLengthLimitation(member);
      var thisKey = value.CalculateIdentifier();
      // A null identifier skips the search, so such items are always appended and never replace an
      // entry.
      var @this = thisKey == null ? default(T) : list.FirstOrDefault(p => p.CalculateIdentifier() == thisKey.Value);
      if (@this != null)
      {
        list.Remove(@this);
      }

      // When no limit is set, any item is added.
      if (limitation == null)
      {
        list.Add(value);
        return;
      }

      // The comparison with a nullable limit is safe here because the null case has already
      // returned.
      var plannedLength = list.Count + 1;
      if (plannedLength <= limitation)
      {
        list.Add(value);
        return;
      }

      // By this point any matching entry has already been removed. If the list was over its limit
      // before the call, both the old entry and the new one end up missing.
      _loggingApplicationHandler.Warn($"List {member.DeclaringType.Name}.{member.Name} was about to exceed limit of { limitation}. Item { JsonConvert.SerializeObject(value)} was not added.");
    }
  }
}
