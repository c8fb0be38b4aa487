/*
 * Defines the one surface through which the properties panel and the editor talk to each other.
 * The editor sends the selection's values out through the UpdateUI event. The panel sends each
 * edit back through methods grouped by property family: media, effects, device frames,
 * annotations, selected text, hotspots, quiz and markers, transitions and behaviors. Most value
 * setters take a PropertySetter, which chooses whether the whole animated value changes or only
 * its settings or unit value. Each family has Revert methods for the properties it edits. IsReady,
 * inherited from IUncertain, tells the panel whether the host can take edits at all.
 */
namespace WPFCommonFiles.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using InteropDependencies;
    using InteropDependencies.Annotations;
    using InteropDependencies.Effects;
    using InteropDependencies.PropertiesPanel;
    using InteropDependencies.Thumbnail;
    using ObsaDex.ExtensibilityFramework.Product.DataTypes;
    using WPFCommonFiles.DataTypes;

    /// <summary>
    /// The editor's side of the properties panel: it reports the selection's values through
    /// UpdateUI and takes every edit the panel makes. Implemented by the editor and handed in.
    /// </summary>
    public interface IPropertiesPanel : IUncertain
    {
        /// <summary>
        /// IsUIUpdating and ForceUIUpdate below let the panel ask about this update and prompt it.
        /// </summary>
        event EventHandler<UpdateUIEventArgs> UpdateUI;

        /// <summary>
        /// This is the only member that carries a thumbnail type. The Load*Thumbnail* methods
        /// further down return void, so no image comes back from those calls themselves.
        /// </summary>
        event EventHandler<ThumbnailLoadedEventArgs> ThumbnailLoaded;

        bool IsUIUpdating();

        void ForceUIUpdate();

        /// <summary>
        /// Writes the size into the caller's variables. Because these are ref parameters, the
        /// caller must assign them before the call, and any variable the method leaves untouched
        /// keeps that starting value.
        /// </summary>
        void GetCurrentDimensions(ref int width, ref int height);

        // Media
        void ChangeDoublePropertyValue(PropertyType propertyType, double value, PropertySetter propertySetter);

        /// <summary>
        /// Scale takes a PropertySetter, but ChangeMediaSize, gain and mix-to-mono do not, so those
        /// three always change the whole value.
        /// </summary>
        void ChangeScale(double scale, PropertySetter propertySetter);

        void ChangeMediaSize(double width, double height);

        void ChangeGain(double gain);

        void ChangeMixToMono(bool mixToMono);

        void RevertPropertyValue(PropertyType propertyType, PropertySetter propertySetter);

        void RevertPropertyValues(IEnumerable<PropertyType> propertyTypes, PropertySetter propertySetter);

        // Effects
        void ChangeEffectDoublePropertyValue(PropertyType propertyType, double value, PropertySetter propertySetter);

        /// <summary>
        /// Applies several effect values in one call, keyed by PropertyType, so each property
        /// appears at most once per call.
        /// </summary>
        void ChangeEffectDoublePropertyValues(Dictionary<PropertyType, double> values, PropertySetter propertySetter);

        void ChangeEffectIntPropertyValue(PropertyType propertyType, int value, PropertySetter propertySetter);

        void ChangeEffectStringPropertyValue(PropertyType propertyType, string value, PropertySetter propertySetter);

        void ChangeEffectTimePropertyValue(PropertyType propertyType, double value, PropertySetter propertySetter);

        /// <summary>
        /// Ease in and ease out are keyed by EffectType rather than PropertyType. They take no
        /// PropertySetter and have their own revert methods, RevertEffectEaseIn and
        /// RevertEffectEaseOut.
        /// </summary>
        void ChangeEffectEaseIn(EffectType effectType, double easeIn);

        void ChangeEffectEaseOut(EffectType effectType, double easeOut);

        void RevertEffect(EffectType effectType, IEnumerable<PropertyType> propertyTypes, PropertySetter propertySetter);

        void RevertEffectEaseIn(EffectType effectType);

        void RevertEffectEaseOut(EffectType effectType);

        bool IsAllEffectsOfTypeBypassed(EffectType effectType);

        void SetEffectBypassAttributeValues(EffectType effectType, bool enabled);

        void RemoveEffectsOfType(EffectType effectType);

        void MakeEffectPreset(EffectType effectType, string presetName);

        void MakeAnnotationPreset();

        void ChangeClipSpeedValue(double clipSpeed);

        void PreviewClickSound(string filePath, double volume);

        bool CanGenerateNoiseRemovalProfile();

        void GenerateNoiseRemovalProfile(NoiseTrainingType noiseTrainingType);

        // Device frames
        bool CacheDeviceFrameMetaDataForFile(string fileName, string filePath);

        string GetDeviceFrameDisplayName(string metadataPrefix, string filePath);

        List<string> GetDeviceFramesOnTimeline();

        /// <summary>
        /// Takes both the file name and the display name, so a caller needs the display name first,
        /// for example from GetDeviceFrameDisplayName.
        /// </summary>
        void ChangeDeviceFrame(string fileName, string displayName);

        // Annotations
        void ChangeAnnotationDoubleProperty(CalloutType calloutType, PropertyType propertyType, double value, PropertySetter propertySetter);

        /// <summary>
        /// Colours are addressed by CalloutPropertyType (fill, border or sketch-motion colour)
        /// rather than PropertyType, and are passed as a WPF Color.
        /// </summary>
        void ChangeAnnotationColorProperty(CalloutType calloutType, CalloutPropertyType calloutPropertyType, Color color, PropertySetter propertySetter);

        void ChangeCalloutStringPropertyValue(CalloutType calloutType, PropertyType propertyType, string value);

        void ChangeCalloutType(CalloutType calloutType, string fileName, string type);

        /// <summary>
        /// Watch the argument order here: revertShape comes first and calloutType comes last, while
        /// the section reverts below take calloutType before the setter.
        /// </summary>
        void RevertCallout(bool revertShape, List<PropertyType> propertyTypes, PropertySetter propertySetter, CalloutType calloutType);

        void RevertCalloutSectionPropertyValue(PropertyType propertyType, CalloutType calloutType, PropertySetter propertySetter);

        void RevertCalloutSectionPropertyValues(IEnumerable<PropertyType> propertyTypes, CalloutType calloutType, PropertySetter propertySetter);

        void RevertCalloutShape(CalloutType calloutType);

        void RevertCalloutText();

        void ChangeAutoRotateText(bool autoRotate);

        void ChangeAutoResizeText(bool autoResize);

        // Text of the selection
        void SetSelectionFontName(string fontName);

        void SetSelectionFontSize(int fontSize);

        void SetSelectionUnderline(bool underline);

        void SetSelectionStrikethrough(bool strikethrough);

        void SetSelectionColor(Color color);

        void SetSelectionHAlign(FontHorizontalAlignment alignment);

        void SetSelectionVAlign(FontVerticalAlignment alignment);

        void SetSelectionHorizontalSpace(double space);

        void SetSelectionVerticalSpace(double space);

        // Hotspot
        bool CanRevertHotspot();

        /// <summary>
        /// Hotspot_JumpType_Frame means click to continue. The URL, marker and time setters below
        /// fill in the target for the other three jump types.
        /// </summary>
        void ChangeHotspotType(HotspotJumpTypes jumpType);

        void ChangeHotspotURL(string url);

        void ChangeHotspotOpenInNewTab(bool openInNewTab);

        void ChangeHotspotPauseAtEndValue(bool pauseAtEnd);

        void ChangeHotspotGotoMarker(Marker marker);

        /// <summary>
        /// The jump time arrives split into three parts, so 1 minute 5 seconds 10 frames is passed
        /// as (1, 5, 10). No frame rate is passed, so converting the frames part to time is left to
        /// the implementer.
        /// </summary>
        void ChangeHotspotGotoTime(int minutes, int seconds, int frames);

        void HotspotCurrentPosition();

        void TestHotspot();

        void RevertHotSpot();

        // Quiz and markers
        int GetMaxAnswers();

        int GetMaxQuizTextLength();

        void AddQuizQuestion();

        void SetQuizName(string name);

        void SetQuizResults(bool showResults);

        void SetQuizGraded(bool graded);

        /// <summary>
        /// Questions and answers are addressed by index. Moving a question from oldIndex to
        /// newIndex shifts the questions in between, so any indices held before the move may no
        /// longer match.
        /// </summary>
        void MoveQuestionIndex(int oldIndex, int newIndex);

        void SetQuizQuestionType(int questionIndex, QuestionType questionType);

        void SetQuizQuestionText(int questionIndex, string text);

        void SetQuizQuestionIsTrue(int questionIndex, bool isTrue);

        void SetQuizQuestionDisplayFeedback(int questionIndex, bool displayFeedback);

        void SetQuizQuestionCorrectFeedback(int questionIndex, string feedback);

        void SetQuizQuestionIncorrectFeedback(int questionIndex, string feedback);

        void SetQuizAnswerText(int questionIndex, int answerIndex, string text);

        void SetQuizAnswerCorrect(int questionIndex, int answerIndex, bool isCorrect);

        void AddQuizAnswer(int questionIndex, string text, bool isCorrect);

        /// <summary>
        /// A marker is identified by its own id together with the id of its media. ObjectId values
        /// above zero are valid ids.
        /// </summary>
        void SetMarkerName(ObjectId markerId, ObjectId mediaId, string name);

        void LoadThumbnailForMarker(ObjectId markerId, string requestSource, int width, int height);

        void LoadMediaThumbnailForMarker(ObjectId markerId, ObjectId mediaId, string requestSource, int width, int height);

        void LoadThumbnailForFile(string filePath, string requestSource, int width, int height);

        // Transitions
        void ChangeTransitionName(string name);

        void ChangeTransitionStyle(bool useTrimmedContent);

        void ChangeTransitionReverseFlag(bool reversed);

        void SetTransitionBypassAttributeValues(bool enabled);

        void RemoveTransitions();

        // Behaviors
        EffectType EffectTypeFromId(ObjectId id);

        string GetBehaviorName(ObjectId behaviorId);

        string GetSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType);

        string GetDefaultSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType);

        IEnumerable<string> GetBehaviorLibrary(SubBehaviorType subBehaviorType);

        IEnumerable<BehaviorParameterInfo> GetBehaviorParameterInfo(ObjectId behaviorId, SubBehaviorType subBehaviorType);

        bool ParentMediaAllowsPerCharacterBehavior(ObjectId behaviorId);

        /// <summary>
        /// Built-in attributes are read through BehaviorAttributeType. Custom named parameters,
        /// whose attribute is None (also called Parameter), go through the methods that take a
        /// parameterName.
        /// </summary>
        int GetBehaviorIntAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType);

        double GetBehaviorDoubleAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType);

        /// <summary>
        /// Here attributeType comes before subBehaviorType, which is the reverse of the getters
        /// above. The two are different enum types, so swapping them by mistake does not compile.
        /// </summary>
        double GetDefaultBehaviorAttributeValue(ObjectId behaviorId, BehaviorAttributeType attributeType, SubBehaviorType subBehaviorType);

        double GetDefaultBehaviorParameterValue(ObjectId behaviorId, string parameterName, SubBehaviorType subBehaviorType);

        void ChangeSubBehavior(ObjectId behaviorId, SubBehaviorType subBehaviorType, string subBehaviorName);

        void ChangeBehaviorAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType, double value);

        /// <summary>
        /// This is the only behavior setter that takes a PropertySetter.
        /// </summary>
        void ChangeBehaviorDoublePropertyValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, string parameterName, double value, PropertySetter propertySetter);
    }
}
