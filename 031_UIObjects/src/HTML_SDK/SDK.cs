/*
 * Holds small data objects shared between the HTML-facing layer and the UI: a parental control
 * setting with optional US TV content limits, an integer rectangle that converts to
 * System.Drawing.Rectangle, and a shared viewport. ParentalControlSetting and USTVRatings are
 * filled once by their constructors and are read-only afterwards. SharedViewPort links a rectangle
 * and a visibility flag to an optional follow-me pane and copies the rectangle into that pane's
 * OriginalRect. When the pane is attached, disposed or shown, it asks the current browser pane to
 * call SetWindowRegion.
 */
namespace CommonUIManaged.HTML_SDK {
    using System;

    /// <summary>
    /// A fixed snapshot of parental control choices: every field is set in the constructor and
    /// exposed only through getters.
    /// </summary>
    public class ParentalControlSetting {
        private bool m_bEnabled = false;
        private int m_maxAllowed = 0;
        private string m_RatingSystem = "";
        private bool m_BlockUnrated = false;
        /// <summary>
        /// Stays null unless the caller passes a ratings object, so ExtendedRatings can return
        /// null.
        /// </summary>
        private readonly USTVRatings m_USTVRatings = null;

        // ratingSystem should be 'en-us-movie', 'en-us-tv', 'da-dk-tv', 'de-de-fsk', 'en-au-ct', 'en-ca-ce',
        // en-gb-ageratings, 'en-gb-pg', 'es-es-resolucion', 'fi-fi-elokuvaohjelma', or 'fi-fi-tv'.
        // Has to be 'en-us-tv' or 'en-us-movie' for now.
        public ParentalControlSetting(bool bEnableParental, int maxAllowed, string strRatingSystem, bool bBlocked, USTVRatings ustvRatingObj) {
            // maxAllowed is stored as given, with no range check, and MaxAllowed returns it
            // unchanged.
            m_bEnabled = bEnableParental;
            m_maxAllowed = maxAllowed;
            // The name is upper-cased before the check, so 'en-us-tv' and 'EN-US-TV' are both
            // accepted and stored as 'EN-US-TV'. Every other name, including the other systems
            // listed above, throws. A null name throws from ToUpper before the check runs.
            string tempRatingSystem = strRatingSystem.ToUpper();
            if(!tempRatingSystem.Equals("EN-US-MOVIE") && !tempRatingSystem.Equals("EN-US-TV")) {
                throw new Exception("Unkown RatingSysmem. It should be 'EN-US-MOVIE' or 'EN-US-TV'.");
            }

            m_RatingSystem = tempRatingSystem;
            m_BlockUnrated = bBlocked;
            if(ustvRatingObj != null) {
                m_USTVRatings = ustvRatingObj;
            }
        }

        public bool Enabled { get { return m_bEnabled; } }
        public int MaxAllowed { get { return m_maxAllowed; } }
        public string RatingSystem { get { return m_RatingSystem; } }
        public USTVRatings ExtendedRatings { get { return m_USTVRatings; } }
        /// <summary>
        /// Returns the bBlocked constructor argument; the property keeps its spelling as declared.
        /// </summary>
        public bool BlocKUnrated { get { return m_BlockUnrated; } }

    }

    //----------------------------------------------------------------------
    /// <summary>
    /// The Rectangle class contains 4 integers specifiying the left,
    /// top, width, and height of a given rectangle
    /// </summary>
    public class Rectangle {
        /// <summary>
        /// The accessors read and write the protected fields directly with no validation, so
        /// negative or zero sizes are accepted.
        /// </summary>
        public                  int Left            { get {return m_left;}      set {m_left=value;}     }
        public                  int Width           { get {return m_width;}     set {m_width=value;}    }
        public                  int Top             { get {return m_top;}       set {m_top = value;}    }
        public                  int Height          { get {return m_height;}    set {m_height=value;}   }
        protected               int m_left=0, m_width=0, m_top=0, m_height=0;

        public                  Rectangle() {
                                                    m_left=0; m_top=0; m_width=0; m_height=0;
                                                    return;
                                }
        public                  Rectangle(int left, int top, int width, int height) {
                                                    m_left=left; m_top=top; m_width=width; m_height=height;
                                                    return;
                                }
        /// <summary>
        /// ToDotNetRectangle Convert to a .net Rectangle
        /// </summary>
        /// <returns>System.Drawing.Rectangle</returns>
        public System.Drawing.Rectangle         ToDotNetRectangle()  {
            // Left becomes X and Top becomes Y, with the arguments passed in left, top, width,
            // height order. For example, Rectangle(10, 20, 300, 200) gives X=10, Y=20, Width=300,
            // Height=200.
            System.Drawing.Rectangle dotNetRect = new System.Drawing.Rectangle(m_left, m_top, m_width, m_height);
            return dotNetRect;
        }
    } // end Rectangle

    /// <summary>
    /// Pairs a screen rectangle with an optional follow-me pane and keeps the pane's OriginalRect
    /// in step with the rectangle whenever either one is assigned.
    /// </summary>
    public class SharedViewPort {
        protected   Rectangle m_rect;

        /// <summary>
        /// Rectangle Location, Width and height.
        /// </summary>
        public Rectangle        Rectangle { get { return m_rect; }
                                            set { 
                                                  // Assigning a new rectangle also refreshes the
                                                  // attached pane's OriginalRect through CurrentRect,
                                                  // so an attached pane follows later moves. With no
                                                  // pane attached, only m_rect changes.
                                                  m_rect = value;
                                                  if(FollowMePane!=null)
                                                            FollowMePane.OriginalRect = CurrentRect;
                                                } 
        }
        /// <summary>
        /// Builds a new System.Drawing.Rectangle on every read, so editing the returned value does
        /// not move the viewport; assign CurrentRect to move it.
        /// </summary>
        public System.Drawing.Rectangle CurrentRect  { get { return new System.Drawing.Rectangle(m_rect.Left,
            m_rect.Top, m_rect.Width, m_rect.Height);}
                                                set {
                                                    // Copies the four values into a new Rectangle and
                                                    // assigns it through the Rectangle property, so the
                                                    // pane update there also runs.
                                                    Rectangle r = new Rectangle();
                                                    r.Left = value.Left;
                                                    r.Top = value.Top;
                                                    r.Width = value.Width;
                                                    r.Height = value.Height;
                                                    this.Rectangle = r;
                                                    } }

        /// <summary>
        /// FollowMePane Object used as the view of this object
        /// </summary>
        public CommonUIManaged.UIObjects.Pane        FollowMePane { get { return m_followMePane;}
                                                set { 
                                                    // Attaching a pane switches it into SharedViewport
                                                    // mode, sets its OriginalRect from the current
                                                    // rectangle, and, if the view's current pane is a
                                                    // BrowserPane, makes it recompute its window region.
                                                    // Assigning null only drops the reference: the old
                                                    // pane is not disposed, unlike in Reset.
                                                    m_followMePane = value;
                                                    if(m_followMePane!=null) {
                                                        m_followMePane.CurrentMode = CommonUIManaged.UIObjects.Pane.Mode.SharedViewport;
                                                        CommonUIManaged.UIObjects.UIObject u = D3DApp.theApp.View.CurrentPane;
                                                        CommonUIManaged.UIObjects.BrowserPane browserP = u as CommonUIManaged.UIObjects.BrowserPane;
                                                        m_followMePane.OriginalRect = m_rect.ToDotNetRectangle();
                                                        if(browserP != null)
                                                            browserP.SetWindowRegion();
                                                        
                                                    }
                                                } }

        /// <summary>
        /// Visibility bool
        /// </summary>
        public bool Visible { get {return m_visible;}
                            set {
                                 // Setting false disposes and detaches the pane through Reset.
                                 // Setting true calls SetWindowRegion on
                                 // CurrentState.CurrentBrowserPane with no null check, so that
                                 // pane must exist before Visible is set to true.
                                 m_visible = value;
                                 if(m_visible==false) 
                                    Reset();
                                 else
                                    D3DApp.theApp.CurrentState.CurrentBrowserPane.SetWindowRegion();
                                } 
        }
        /// <summary>
        /// Does nothing when no pane is attached. Otherwise it disposes the pane before clearing
        /// the reference, then lets the current BrowserPane, if there is one, recompute its window
        /// region.
        /// </summary>
        protected void Reset() {
            if(m_followMePane!=null) {
                m_followMePane.Dispose();
                m_followMePane = null;
                CommonUIManaged.UIObjects.UIObject u = D3DApp.theApp.View.CurrentPane;
                CommonUIManaged.UIObjects.BrowserPane browserP = u as CommonUIManaged.UIObjects.BrowserPane;
                if(browserP != null)
                    browserP.SetWindowRegion();
            }
        }
        protected bool m_visible = false;
        private CommonUIManaged.UIObjects.Pane m_followMePane = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SharedViewPort() {
            // Starts as an empty 0,0,0,0 rectangle, so CurrentRect and the FollowMePane setter can
            // read m_rect before any rectangle is assigned.
            m_rect = new Rectangle(0, 0, 0, 0);
        }
        /// <summary>
        /// Does nothing when no follow-me pane is attached.
        /// </summary>
        public void Focus() {
            if(m_followMePane!=null)
                m_followMePane.SetFocus();
        }
    }

    /// <summary>
    /// Fixed US TV content limits: a yes/no flag for fantasy violence and integer maxima for
    /// dialogue, language, sex and violence, stored exactly as passed with no range checks.
    /// </summary>
    public class USTVRatings {
        private bool m_fantasyViolenceAllowed = false;
        private int m_maxDialogueAllowed = 0;
        private int m_maxLanguageAllowed = 0;
        private int m_maxSexAllowed = 0;
        private int m_maxViolenceAllowed = 0;

        public USTVRatings(bool bFantasy, int maxDialogue, int maxLanguage, int maxSex, int maxViolence) {
            m_fantasyViolenceAllowed = bFantasy;
            m_maxDialogueAllowed = maxDialogue;
            m_maxLanguageAllowed = maxLanguage;
            m_maxSexAllowed = maxSex;
            m_maxViolenceAllowed = maxViolence;
        }


        public bool FantasyViolenceAllowed {get {return m_fantasyViolenceAllowed;}}
        public int MaxDialogueAllowed {get {return m_maxDialogueAllowed;}}
        public int MaxLanguageAllowed {get {return m_maxLanguageAllowed;}}
        public int MaxSexAllowed {get {return m_maxSexAllowed;}}
        public int MaxViolenceAllowed {get {return m_maxViolenceAllowed;}}
    }

}
