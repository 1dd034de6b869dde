// Stand-in for Sirenix Odin Inspector's attributes: they only shape the editor's inspector, so here they are empty markers.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Medium, Large }

    public enum TitleAlignments { Left }

    public enum InfoMessageType { Info, Error }

    /// <summary>
    /// Every constructor in these attributes drops its arguments, so reflection finds no group
    /// name, condition, size or label on them, unlike Odin's attributes, which keep those values.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FoldoutGroupAttribute : Attribute
    {
        public FoldoutGroupAttribute(string groupName, int order = 0) { }
        public FoldoutGroupAttribute(string groupName, bool expanded) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class BoxGroupAttribute : Attribute
    {
        /// <summary>
        /// ShowLabel and CenterLabel stay false whatever is passed, where Odin sets them from
        /// showLabel and centerLabel.
        /// </summary>
        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, float order = 0) { }
        public bool ShowLabel { get; set; }
        public bool CenterLabel { get; set; }
    }

    public class VerticalGroupAttribute : Attribute
    {
        public VerticalGroupAttribute(string groupId) { }
        public float PaddingTop { get; set; }
        public float PaddingBottom { get; set; }
    }

    public class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group) { }
        public float PaddingRight { get; set; }
    }

    public class ResponsiveButtonGroupAttribute : Attribute
    {
        public ResponsiveButtonGroupAttribute(string group) { }
    }

    public class EnableIfAttribute : Attribute
    {
        public EnableIfAttribute(string condition) { }
    }

    public class DisableIfAttribute : Attribute
    {
        public DisableIfAttribute(string condition) { }
    }

    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition, bool animate) { }
    }

    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string condition, bool animate) { }
    }

    public class ReadOnlyAttribute : Attribute
    {
    }

    public class LabelWidthAttribute : Attribute
    {
        public LabelWidthAttribute(float width) { }
    }

    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text) { }
    }

    public class TableColumnWidthAttribute : Attribute
    {
        public TableColumnWidthAttribute(int width, bool resizable) { }
    }

    public class TableListAttribute : Attribute
    {
        public bool ShowIndexLabels { get; set; }
        public bool DrawScrollView { get; set; }
    }

    public class OnValueChangedAttribute : Attribute
    {
        public OnValueChangedAttribute(string method, bool includeChildren = false) { }
    }

    public class ListDrawerSettingsAttribute : Attribute
    {
        public bool Expanded { get; set; }
        public bool ShowIndexLabels { get; set; }
        public bool DraggableItems { get; set; }
        public string ListElementLabelName { get; set; }
        public bool ShowPaging { get; set; }
        public int NumberOfItemsPerPage { get; set; }
    }

    public class TitleAttribute : Attribute
    {
        public TitleAttribute(string title, string subtitle, TitleAlignments titleAlignment, bool horizontalLine, bool bold) { }
    }

    public class MultiLinePropertyAttribute : Attribute
    {
        public MultiLinePropertyAttribute(int lines) { }
    }

    public class CustomValueDrawerAttribute : Attribute
    {
        public CustomValueDrawerAttribute(string methodName) { }
    }

    public class ValidateInputAttribute : Attribute
    {
        public ValidateInputAttribute(string condition, string defaultMessage, InfoMessageType messageType) { }
    }

    public class OnInspectorGUIAttribute : Attribute
    {
    }

    public class InlineButtonAttribute : Attribute
    {
        public InlineButtonAttribute(string memberMethod, string label) { }
    }

    public class InfoBoxAttribute : Attribute
    {
        public InfoBoxAttribute(string message, InfoMessageType infoMessageType, string visibleIfMemberName) { }
    }

    public class IndentAttribute : Attribute
    {
    }

    public class HideMonoScriptAttribute : Attribute
    {
    }

    public class GUIColorAttribute : Attribute
    {
        public GUIColorAttribute(float r, float g, float b, float a = 1f) { }
    }

    public class DisableInEditorModeAttribute : Attribute
    {
    }

    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(ButtonSizes buttonSize) { }
        public ButtonAttribute(string name, ButtonSizes buttonSize) { }
    }

    public class DisplayAsStringAttribute : Attribute
    {
    }
}
