/*
 * Imports an ODF "DT_CONFIG" document and turns its extended configurations into intermediate
 * tournament nodes, each linked under its unit's node. Detect matches the header against that
 * document type, and Deserialize fills Data from a stream and returns the same instance.
 * ImportDocument walks the competition items, configs and extended configs, and acts only on
 * entries of type "EC" with code "SPEED" or "INTERMEDIATE". For each such entry it builds an id,
 * name and result system code from the position, then applies a node mapping and a hierarchy
 * relation mapping to the shared import result.
 */
using System;
using System.Linq;
using System.IO;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Feed.Extensions.Odf;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.DataImport.Extensions;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
	public class OdfDtConfig : OdfImplementation<OdfDtConfig>, IBaseDocumentDeserializer<OdfDtConfig>
	{
		private readonly IDiscipline _discipline;

		public OdfDtConfig(IPublisherManager publisherManager, 
			IMessageValidator messageValidator, 
			IOdfDeserializer odfDeserializer, 
			IEventContext eventContext, 
			ILoggingApplicationHandler loggingApplicationHandler) 
			: base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
		{
			_discipline = eventContext.Discipline;
		}

		public override IBaseDocumentDetectionResult Detect(string fileName, string header)
		{
			// Only the header decides detection; the file name is not used.
			return DetectOdfDocumentType(header, this, "DT_CONFIG");
		}

		public OdfDtConfig Deserialize(Stream documentData)
		{
			// Data is stored on this instance and the instance is returned, so the same object can
			// be passed to ImportDocument, which reads its Data.
			Data = DeserializeData(documentData);
			return this;
		}

		public override IDocumentImportResult ImportDocument(OdfDtConfig document)
		{
			// These checks throw before any mapping if the document, its Data or the competition
			// is null.
			Ensure.That(document, nameof (document)).IsNotNull();
			Ensure.That(document.Data, nameof (document.Data)).IsNotNull();

			Ensure.That(document.Data.Root.Competition, nameof (document.Data.Root.Competition)).IsNotNull();

			var importResult = new DocumentImportResult(document);
			
			// configs by unit
			foreach (var mainReference in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
			{
				// Each competition item is cast to ConfigsType, so an item of any other type
				// throws InvalidCastException.
				foreach (var config in ((ConfigsType)mainReference).Config.AsEmptyInsteadOfNull())
				{
					// extended configs by units
					foreach (var extendedConfig in config.ExtendedConfig.AsEmptyInsteadOfNull())
					{
						// Comparisons ignore case; entries of another type or with any other code
						// are skipped silently.
						if (extendedConfig.Type.Equals("EC", StringComparison.InvariantCultureIgnoreCase))
						{
							if (extendedConfig.Code.Equals("SPEED", StringComparison.InvariantCultureIgnoreCase))
							{
								ImportSpeedConfig(importResult, config, extendedConfig);
							}
							else if (extendedConfig.Code.Equals("INTERMEDIATE", StringComparison.InvariantCultureIgnoreCase))
							{
								ImportIntermediateConfig(importResult, config, extendedConfig);
							}
						}
					}
				}
			}

			return importResult;
		}
		private void ImportIntermediateConfig(DocumentImportResult importResult, ConfigType config, ExtendedConfigType extendedConfig)
		{
			// A position that is not all digits and is not S, F or R leaves these empty, and the
			// node and relation are still mapped with empty values.
			string tournamentNodeId = string.Empty;
			string name = string.Empty;
			string resultSystemCode = string.Empty;

			var pos = extendedConfig.Pos;

			var order = GetOrderByPos(pos);

			if (extendedConfig.Pos.All(char.IsDigit))
			{
				// Example: Pos "2" gives the suffix "INT2", the name "Intermediate 2", the code
				// "INT2" and order 2.
				tournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(config.Unit, Event, "INT" + pos);
				name = "Intermediate " + pos;
				resultSystemCode = "INT" + pos;
			}
			else if (extendedConfig.Pos.Equals("S", StringComparison.InvariantCultureIgnoreCase))
			{
				tournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(config.Unit, Event, "START");
				name = "Start";
				resultSystemCode = "START";
			}
			else if (extendedConfig.Pos.Equals("F", StringComparison.InvariantCultureIgnoreCase))
			{
				tournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(config.Unit, Event, "FINISH");
				name = "Finish";
				resultSystemCode = "FINISH";
			}
			else if (extendedConfig.Pos.Equals("R", StringComparison.InvariantCultureIgnoreCase))
			{
				// The id suffix here is "REACT", while the result system code is "REACTION".
				tournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(config.Unit, Event, "REACT");
				name = "Reaction";
				resultSystemCode = "REACTION";
			}

			UpdateOrDeleteTournamentNodeAndRelTournamentNode(importResult, config, tournamentNodeId, name, resultSystemCode, pos, order);
		}

		private void ImportSpeedConfig(DocumentImportResult importResult, ConfigType config, ExtendedConfigType extendedConfig)
		{
			var pos = extendedConfig.Pos;

			// The position is used without checks. Example: Pos "3" gives "SPEED3", "Speed 3" and
			// order 3.
			var tournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(config.Unit, Event, "SPEED" + pos);
			var name = "Speed " + pos;
			var resultSystemCode = "SPEED" + pos;
			var order = GetOrderByPos(pos);

			UpdateOrDeleteTournamentNodeAndRelTournamentNode(importResult, config, tournamentNodeId, name, resultSystemCode, pos, order);
		}

		private void UpdateOrDeleteTournamentNodeAndRelTournamentNode(DocumentImportResult importResult, ConfigType config, string tournamentNodeId, string name, string resultSystemCode, string pos, int order)
		{
			// A Name object is created only when missing so the three name fields can be set.
			// Speed entries are also typed INTERMEDIATE, and the raw position is stored as an
			// "ORDER" detail.
			var tournamentNodeMapping = new MappingDelegateBuilder<TournamentNode>(Log)
				.MapString(p => p.TournamentNodeId, tournamentNodeId)
				.MapString(p => p.ResultSystemCode, resultSystemCode)
				.MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
				.MapString(p => p.Name.Name, name)
				.MapString(p => p.Name.ShortName, name)
				.MapString(p => p.Name.LongName, name)
				.MapUnchecked(p => p.Type = TournamentNodeTypeKind.INTERMEDIATE)
				.MapListBaseExtension(p => p.Details, BaseCode.Parse("ORDER"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(pos));

			// Update or Delete
			UpdateOrDelete(tournamentNodeMapping, importResult);

			// Rel_TournamentNode_TournamentNode 
			var parentTournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(config.Unit, Event);
			// The parent id is the unit-level id built without a suffix, so every config node of a
			// unit hangs under that unit's node, ordered by GetOrderByPos.
			var relTournamentNodeMapping = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log)
				.MapString(p => p.TournamentNodeId, tournamentNodeId)
				.MapString(p => p.ParentTournamentNodeId, parentTournamentNodeId)
				.MapUnchecked(p => p.Order = order)
				.MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);

			// Update or Delete
			UpdateOrDelete(relTournamentNodeMapping, importResult);
		}

		private int GetOrderByPos(string pos)
		{
			var order = 0;
			// A failed TryParse sets order to 0, so S, R and any other non-numeric position end at
			// 0. "F" gets 100, which is larger than any numeric position below 100.
			if (!int.TryParse(pos, out order))
			{
				if (pos.Equals("F", StringComparison.InvariantCultureIgnoreCase))
				{
					order = 100;
				}
				else if (pos.Equals("R", StringComparison.InvariantCultureIgnoreCase) ||
						 pos.Equals("S", StringComparison.InvariantCultureIgnoreCase))
				{
					order = 0;
				}
			}

			return order;
		}
	}
}
