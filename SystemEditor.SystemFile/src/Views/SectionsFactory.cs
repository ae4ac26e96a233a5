/*
 * Maps four-letter section codes to page types and builds either a hidden editor page or a tree
 * node for a section. The static constructor fills the code-to-type table once, before either
 * method runs. CreatePage upper-cases the name, falls back to NonSupported for unknown codes,
 * instantiates the type by reflection and sets visibility and font. CreateNode picks its node
 * class without consulting the table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SystemEditor.SystemFile.Views
{
    public static class SectionsFactory
	{
        #region Fileds
        /// <summary>
        /// Several codes share one type: ten map to GenericSetup, and DEVC reuses SummaryPage.
        /// </summary>
        static Dictionary<string, Type> Pages;
        #endregion

		#region Constructors (1) 

        static SectionsFactory()
        {
            Pages = new Dictionary<string, Type>();
            Pages["SUMM"] = typeof(SummaryPage);
            Pages["CHPL"] = typeof(SystemPage);
            Pages["DFCH"] = typeof(ChannelPlan);
            Pages["DCSS"] = typeof(Docsis);
            Pages["PILT"] = typeof(Pilot);
            Pages["SMRT"] = typeof(SmartTestPage);
            Pages["LOCA"] = typeof(LocationPage);
            Pages["CHSL"] = typeof(ChannelSelect);
            Pages["LMTS"] = typeof(Limits);
            Pages["TSDL"] = typeof(TestScheduling);
            Pages["DEVC"] = typeof(SummaryPage);
            Pages["GNRL"] = typeof(GenericSetup);
            Pages["CABM"] = typeof(GenericSetup);
            Pages["RLVW"] = typeof(RealViewSetup);
            Pages["UPST"] = typeof(GenericSetup);
            Pages["DWST"] = typeof(GenericSetup);
            Pages["RTPT"] = typeof(GenericSetup);
            Pages["BROW"] = typeof(GenericSetup);
            Pages["VOIP"] = typeof(GenericSetup);
            Pages["IPET"] = typeof(GenericSetup);
            Pages["USGG"] = typeof(GenericSetup);
            Pages["FCCT"] = typeof(GenericSetup);
            Pages["SWEP"] = typeof(SweepSetup);
        }

		#endregion Constructors 

		#region Methods (2) 

		#region Public Methods (2) 

        public static SectionPage CreatePage(string name)
		{
            // Lookup ignores case only because every key is stored upper-case, so "smrt" finds
            // SmartTestPage.
            string id = name.ToUpper();
            Type type = typeof(NonSupported);
            if (Pages.ContainsKey(id)) type = Pages[id];
            // Each mapped type needs a public parameterless constructor for Activator to build it.
            SectionPage page = Activator.CreateInstance(type) as SectionPage;
            page.Visible = false;
            page.Font = new Font(Properties.Resources.FontName, 8);
            return page;
		}

        public static SectionNode CreateNode(string name, SystemDocument doc, Section sec)
        {
            // This comparison is case-sensitive, unlike CreatePage, so "smrt" gets a plain
            // SectionNode.
            if (name == "SMRT") return new SmartTestNode(doc, sec);
            return new SectionNode(doc, sec);
        }

		#endregion Public Methods 

		#endregion Methods 
	}
}
