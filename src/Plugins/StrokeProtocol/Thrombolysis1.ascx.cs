/*
 * Shows and saves a thrombolysis decision for a document: a Treat or Do Not Treat choice plus an
 * HTML consultation note. load reads the Thrombolysis row from this project's database to set the
 * radio buttons and learn the consultation ID, then fetches that consultation's body from the
 * SecondOpinion database. submit writes the consultation first, creating a document and
 * consultation when none exists, then stores the choice and consultation ID in the Thrombolysis
 * row. The ConsultationID held in view state links the two stores across postbacks.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using SecondOpinion;
using System.Data;
using Ganss.Xss;

namespace StrokeProtocol
{
    public partial class Thrombolysis1 : SOBaseUserControl
    {
        /// <summary>
        /// Null until first read; after that, the cached string is returned.
        /// </summary>
        private string _Version;

        public string Version
        {
            get
            {
                if (_Version == null)
                {
                    _Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }

                return _Version;
            }
        }

        /// <summary>
        /// These properties forward to the hosting form page, so edit mode, document, patient and
        /// referral are shared with it rather than kept here.
        /// </summary>
        private bool InEditMode
        {
            get { return FormBasePage.InEditMode; }
        }

        private int DocumentID
        {
            get { return FormBasePage.DocumentID; }
        }

        private SecondOpinion.Document Document
        {
            get { return FormBasePage.Document; }
            set { FormBasePage.Document = value; }
        }

        private SecondOpinion.Patient Patient
        {
            get { return FormBasePage.Patient; }
            set { FormBasePage.Patient = value; }
        }

        private SecondOpinion.Referral Referral
        {
            get { return FormBasePage.Referral; }
            set { FormBasePage.Referral = value; }
        }

        /// <summary>
        /// Kept in view state so it survives the postbacks between load and submit; 0 means no
        /// consultation yet, which makes submit create one.
        /// </summary>
        private int ConsultationID
        {
            get { return ViewState["ConsultationID"] == null ? 0 : (int)ViewState["ConsultationID"]; }
            set
            {
                ViewState["ConsultationID"] = value;
            }
        }

        /// <summary>
        /// The hosting page must be a _default, or the cast throws; the handler switches between
        /// the edit and read panels.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ( (_default)Page ).EditModeChanged +=
                new EventHandler( EditModeChanged );
        }

        protected void EditModeChanged(object sender, EventArgs e)
        {
            changeViewPanels();
        }

        private void changeViewPanels()
        {
            pnlEdit.Visible = InEditMode;
            pnlRead.Visible = !InEditMode;
        }

        public void load()
        {
            using ( UnitOfWorkScope dbScope = new UnitOfWorkScope())
            {
                if ( Document != null )
                {
                    // UnitOfWorkScope here resolves to StrokeProtocol.UnitOfWorkScope, because the
                    // containing namespace wins over the SecondOpinion import, so this row comes
                    // from this project's database.
                    Thrombolysis t = dbScope.DbContext.Thrombolyses.Where( e => e.DocumentID == DocumentID ).FirstOrDefault();

                    if ( t != null )
                    {
                        StringBuilder js = new StringBuilder();
                        js.Append( "$(function(){" );

                        // Treatment 0 is Treat and 1 is Do Not Treat; any other value, such as the
                        // -1 that submit stores when neither button is checked, leaves both
                        // unchecked and emits only an empty ready handler.
                        switch ( t.Treatment )
                        {
                            case 0:
                                rbTreat.Checked = true;
                                     js.Append( "$('.lblThrombolysisStatus').text('Treat');" );
                                js.Append( "$('.tdThrombolysisStatus').css('background-color', 'green');" );
                                js.Append( "$('.lblSinceSeenWell').css('display', 'none');" );
                                js.Append( "$('.lblSinceEDArrival').css('display', 'none');" );
                                break;
                            case 1:
                                rbDontTreat.Checked = true;
                                js.Append( "$('.lblThrombolysisStatus').text('Do Not Treat');" );
                                js.Append( "$('.tdThrombolysisStatus').css('background-color', 'red');" );
                                js.Append( "$('.lblSinceSeenWell').css('display', 'none');" );
                                js.Append( "$('.lblSinceEDArrival').css('display', 'none');" );
                                break;
                        }
                        js.Append( "});" );
                        // The script colours the status cell and hides the elapsed-time labels
                        // once a decision exists; ASP.NET ignores a second block registered with
                        // the same type and key.
                        Page.ClientScript.RegisterClientScriptBlock( Page.GetType(), "ThrombolysisStatus", js.ToString(), true );

                        ConsultationID = t.ConsultationID;
                    }
                }
            }


            using ( SecondOpinion.UnitOfWorkScope dbScope = new SecondOpinion.UnitOfWorkScope() )
            {
         

                // Stays 0 when no Thrombolysis row was found, so no consultation is fetched.
                if ( ConsultationID > 0 )
                {
                    SecondOpinion.Consultation c = dbScope.DbContext.Consultations.Where( c1 => c1.ConsultationID == ConsultationID ).FirstOrDefault();

                    if ( c != null )
                    {
                        // Strips the prefix paragraph that submit prepends, so the editor shows
                        // only the note; for example "<p id='Treatment'>Treat:</p><p>Stable</p>"
                        // becomes "<p>Stable</p>". Only this exact markup is removed.
                        string body = c.Body.Replace( "<p id='Treatment'>Treat:</p>", "" );
                        body = body.Replace( "<p id='Treatment'>Do Not Treat:</p>", "" );

                        txtBody.Text = body;

                      

                    }
                }
            }

            if ( string.IsNullOrEmpty( txtBody.Text ) )
            {
                // Seeds an empty note with an opening font tag, so the editor starts in that face
                // and size.
                txtBody.Text = "<font face=\"times new roman,times,serif\" size=\"4\">";
            }

            lblTreat.Text = rbTreat.Checked ? "Yes" : rbDontTreat.Checked ? "No" : "";
            // Allowing the face attribute keeps the editor's font choice, while the rest of the
            // markup is sanitized before display.
            lblConsultation.Text = new HtmlSanitizer { AllowedAttributes = { "face" } }.Sanitize(txtBody.Text);
            

            EditModeChanged( new object(), new EventArgs() );
        }

        /// <summary>
        /// Saves in two steps: the consultation in the SecondOpinion database, then the
        /// Thrombolysis row here, which needs the consultation ID produced by the first save.
        /// Always returns true.
        /// </summary>
        public bool submit()
        {
            bool sendEmail = false;

            using ( SecondOpinion.UnitOfWorkScope dbScope = new SecondOpinion.UnitOfWorkScope() )
            {
                SecondOpinion.Consultation c = null;

                // With no consultation yet, the document is created and saved first, so the new
                // consultation can reference a stored document.
                if ( ConsultationID == 0 )
                {
                    SecondOpinion.Document d = new SecondOpinion.Document();
                    d.CreatedDt = d.UpdatedDt = DateTime.UtcNow;
                    d.Patient = Bus.Dal.GetPatientByPatientID( Patient.PatientID );
                    d.Referral = Bus.Dal.GetReferralByReferralID( Referral.ReferralID );
                    d.Author = Bus.Dal.GetUserByUserID( CurrentUserID );
                    // The GUID selects the document type, whose name also becomes the description
                    // and the file name.
                    d.DocumentType = Bus.Dal.GetDocumentTypeByDocumentTypeGUID( "9fd8fd0c-44f8-4788-ac35-0d4eb673780c" );
                    d.Description = d.DocumentType.Name;
                    d.FileName = d.DocumentType.Name;
                    dbScope.DbContext.Add( d );
                    dbScope.SaveChanges();

                    c = dbScope.DbContext.Create<SecondOpinion.Consultation>();
                    c.CreatedDt = c.UpdatedDt = DateTime.UtcNow;
                    c.Document = d;
                    c.Referral = d.Referral;
                    dbScope.DbContext.Add( c );
                    sendEmail = true;
                }
                else
                {
                    c = dbScope.DbContext.Consultations.Where( c1 => c1.ConsultationID == ConsultationID ).FirstOrDefault();
                }

                c.Complete = true;
                // Prepends a paragraph recording the choice; for example, Treat with the note
                // "<p>x</p>" is stored as "<p id='Treatment'>Treat:</p><p>x</p>", and load strips
                // it off again.
                c.Body = rbTreat.Checked ? "<p id='Treatment'>Treat:</p>" + txtBody.Text
                            : rbDontTreat.Checked ? "<p id='Treatment'>Do Not Treat:</p>" + txtBody.Text
                            : txtBody.Text;
                
                c.UpdatedDt = DateTime.UtcNow;
                dbScope.SaveChanges();
                // Read after SaveChanges so that a new consultation's generated ID is available;
                // later submits then update the consultation instead of creating another.
                ConsultationID = c.ConsultationID;

            }

            using ( UnitOfWorkScope dbScope = new UnitOfWorkScope())
            {
                if ( Document != null )
                {
                    Thrombolysis t = dbScope.DbContext.Thrombolyses.Where( e => e.DocumentID == Document.DocumentID ).FirstOrDefault();

                    // One Thrombolysis row per document, created on the first submit.
                    if ( t == null )
                    {
                        t = dbScope.DbContext.Create<Thrombolysis>();
                        t.DocumentID = Document.DocumentID;
                        dbScope.DbContext.Add( t );
                    }

                    int prevTreatment = t.Treatment;
                    // Encodes Treat as 0, Do Not Treat as 1 and neither as -1, matching the switch
                    // in load.
                    t.Treatment = rbTreat.Checked ? 0 :
                        rbDontTreat.Checked ? 1 :
                        -1;

                    if ( prevTreatment != t.Treatment && !sendEmail )
                    {
                        string script = "parent.nEmail(" + Referral.ReferralID + ", 'ReferralReady', '');";
                    }

                    // Links the row to the consultation so that load can find the note body.
                    t.ConsultationID = ConsultationID;

                    dbScope.SaveChanges();
                }
            }

            return true;
        }
    }
}
