namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// The config.
    /// </summary>
    public class config
    {
        /// <summary>
        /// Gets or sets the sport.
        /// </summary>
        public string Sport { get; set; }

        /// <summary>
        /// Gets or sets the sub sport.
        /// </summary>
        public string SubSport { get; set; }

        /// <summary>
        /// Gets or sets the event type.
        /// </summary>
        public string event_type { get; set; }

        /// <summary>
        /// Gets or sets the yn_athlete id.
        /// </summary>
        public string yn_athleteID { get; set; }

        /// <summary>
        /// Gets or sets the yn_club.
        /// </summary>
        public string yn_club { get; set; }

        /// <summary>
        /// Gets or sets the yn_nation.
        /// </summary>
        public string yn_nation { get; set; }

        /// <summary>
        /// Gets or sets the yn_birthday.
        /// </summary>
        public string yn_birthday { get; set; }

        /// <summary>
        /// Gets or sets the yn_persbest.
        /// </summary>
        public string yn_persbest { get; set; }

        /// <summary>
        /// Gets or sets the yn_pbdate.
        /// </summary>
        public string yn_pbdate { get; set; }

        /// <summary>
        /// Gets or sets the yn_pbcity.
        /// </summary>
        public string yn_pbcity { get; set; }

        /// <summary>
        /// Gets or sets the yn_yearbest.
        /// </summary>
        public string yn_yearbest { get; set; }

        /// <summary>
        /// Gets or sets the yn_sbdate.
        /// </summary>
        public string yn_sbdate { get; set; }

        /// <summary>
        /// Gets or sets the yn_city.
        /// </summary>
        public string yn_city { get; set; }

        /// <summary>
        /// Gets or sets the yn_corrected.
        /// </summary>
        public string yn_corrected { get; set; }

        /// <summary>
        /// Gets or sets the yn_testreport.
        /// </summary>
        public string yn_testreport { get; set; }

        /// <summary>
        /// Gets or sets the yn_wind.
        /// </summary>
        public string yn_wind { get; set; }

        /// <summary>
        /// Gets or sets the no_lanes.
        /// </summary>
        public string no_lanes { get; set; }

        /// <summary>
        /// Gets or sets the no_ team members.
        /// </summary>
        public string no_TeamMembers { get; set; }

        /// <summary>
        /// Gets or sets the no_ off it.
        /// </summary>
        public string no_OffIT { get; set; }

        /// <summary>
        /// Gets or sets the no_it.
        /// </summary>
        public string no_IT { get; set; }

        /// <summary>
        /// Gets or sets the yn_sbcity.
        /// </summary>
        public string yn_sbcity { get; set; }

        /// <summary>
        /// Gets or sets the yn_time.
        /// </summary>
        public string yn_time { get; set; }

        /// <summary>
        /// Gets or sets the yn_rank.
        /// </summary>
        public string yn_rank { get; set; }

        /// <summary>
        /// Gets or sets the yn_ ref.
        /// </summary>
        public string yn_Ref { get; set; }

        /// <summary>
        /// Gets or sets the resize by.
        /// </summary>
        public string ResizeBy { get; set; }

        /// <summary>
        /// Gets or sets the yn_header.
        /// </summary>
        public string yn_header { get; set; }

        /// <summary>
        /// Gets or sets the yn_footer.
        /// </summary>
        public string yn_footer { get; set; }

        /// <summary>
        /// Gets or sets the yn_eventtitle.
        /// </summary>
        public string yn_eventtitle { get; set; }

        /// <summary>
        /// Gets or sets the no_components.
        /// </summary>
        public string no_components { get; set; }

        /// <summary>
        /// Gets or sets the component 1.
        /// </summary>
        public string h_component1 { get; set; }

        /// <summary>
        /// Gets or sets the component 2.
        /// </summary>
        public string h_component2 { get; set; }

        /// <summary>
        /// Gets or sets the component 3.
        /// </summary>
        public string h_component3 { get; set; }

        /// <summary>
        /// Gets or sets the component 4.
        /// </summary>
        public string h_component4 { get; set; }

        /// <summary>
        /// Gets or sets the component 5.
        /// </summary>
        public string h_component5 { get; set; }

        /// <summary>
        /// Gets or sets the yn_provisional.
        /// </summary>
        public string yn_provisional { get; set; }

        /// <summary>
        /// Gets or sets the yn_medal.
        /// </summary>
        public string yn_medal { get; set; }

        /// <summary>
        /// Gets or sets the no_ded.
        /// </summary>
        public string no_ded { get; set; }

        /// <summary>
        /// Gets or sets the yn_one athlete per page.
        /// </summary>
        public string yn_OneAthletePerPage { get; set; }

        /// <summary>
        /// Gets or sets the user mode.
        /// </summary>
        public string UserMode { get; set; }

        /// <summary>
        /// Gets or sets the yn_show officials city.
        /// </summary>
        public string yn_showOfficialsCity { get; set; }

        /// <summary>
        /// Gets or sets the yn_ain.
        /// </summary>
        public string yn_ain { get; set; }
    }
}
