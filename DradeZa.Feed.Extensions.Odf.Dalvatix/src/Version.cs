/*
 * Supplies a fixed table that maps three schema file names to hex hash strings and exposes it
 * through IVersion as a read-only view. The table and its view are static, so every Version
 * object, including the lazily created shared Instance, returns the same view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DradeZa.Feed.Extensions.Odf.Interfaces;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

/// <inheritdoc />
public class Version : IVersion
{
	private static IVersion _instance;
	
	/// <summary>
	/// Keys are schema file names, and each value is a 64-character uppercase hex string.
	/// </summary>
	private static Dictionary<string, string> _hashesDictionary = new Dictionary<string, string>()
	                                                              {
		                                                              {
			                                                              "odf2-structure.xsd",
		                                                              "5D6522A178817293FC9FFBFBA52A6EA052A0FD1ED28877C41C67BA0335BAAC4C"
		                                                              },
		                                                              {
			                                                              "odf2-values.xsd",
		                                                              "612DE5CA4FD36E25FB76B4DB0964B46BFC38A535DB5068C321E0D04D2656D177"
		                                                              },
		                                                              {
			                                                              "odf2.xsd",
		                                                              "8FE7762234CC9713CCEBA2BDC9B3A50AC716FBE2A6BAD18BCDC2A9E577E37CBD"
		                                                              }
	                                                              };

	/// <summary>
	/// This must stay declared after _hashesDictionary, because static initializers run in textual
	/// order and this constructor throws on a null dictionary; the wrapper blocks changes made
	/// through it.
	/// </summary>
	private static ReadOnlyDictionary<string, string> _readOnlyHashes = new ReadOnlyDictionary<string, string>(_hashesDictionary);
	
	/// <inheritdoc />
	public ReadOnlyDictionary<string, string> Hashes
	{
		get
		{
			return _readOnlyHashes;
		}
	}
	
	/// <summary>
	/// OdfVersion constructor.
	/// </summary>
	public Version()
	{
	}
	
	/// <summary>
	/// OdfVersion instance.
	/// </summary>
	public static IVersion Instance
	{
		get
		{
			// The shared object is created on the first read only, and later reads return that
			// same one.
			_instance ??= new Version();
			return _instance;
		}
	}
}
