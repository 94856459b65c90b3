using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Excel2JIRA.JiraSoapService
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    [SoapInclude(typeof(AbstractNamedRemoteEntity))]
    [SoapInclude(typeof(RemoteProject))]
    [SoapInclude(typeof(RemoteAttachment))]
    [SoapInclude(typeof(RemoteIssue))]
    [SoapInclude(typeof(RemoteVersion))]
    [SoapInclude(typeof(RemoteComponent))]
    [SoapInclude(typeof(RemoteCustomField))]
    [SoapInclude(typeof(RemoteOption))]
    [SoapInclude(typeof(RemoteField))]
    [SoapInclude(typeof(RemoteFilter))]
    [SoapInclude(typeof(AbstractRemoteConstant))]
    [SoapInclude(typeof(RemoteStatus))]
    [SoapInclude(typeof(RemoteIssueType))]
    [SoapInclude(typeof(RemoteResolution))]
    [SoapInclude(typeof(RemotePriority))]
    [SoapInclude(typeof(RemoteSecurityLevel))]
    [SoapInclude(typeof(RemoteNamedObject))]
    public abstract class AbstractRemoteEntity
    {
        private string idField;

        protected AbstractRemoteEntity()
        {
        }

        [SoapElement(IsNullable = true)]
        public string id
        {
            get { return idField; }
            set { idField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    [SoapInclude(typeof(RemoteProject))]
    [SoapInclude(typeof(RemoteVersion))]
    [SoapInclude(typeof(RemoteComponent))]
    [SoapInclude(typeof(RemoteCustomField))]
    [SoapInclude(typeof(RemoteOption))]
    [SoapInclude(typeof(RemoteField))]
    [SoapInclude(typeof(RemoteFilter))]
    [SoapInclude(typeof(AbstractRemoteConstant))]
    [SoapInclude(typeof(RemoteStatus))]
    [SoapInclude(typeof(RemoteIssueType))]
    [SoapInclude(typeof(RemoteResolution))]
    [SoapInclude(typeof(RemotePriority))]
    [SoapInclude(typeof(RemoteSecurityLevel))]
    [SoapInclude(typeof(RemoteNamedObject))]
    public abstract class AbstractNamedRemoteEntity : AbstractRemoteEntity
    {
        private string nameField;

        protected AbstractNamedRemoteEntity()
        {
        }

        [SoapElement(IsNullable = true)]
        public string name
        {
            get { return nameField; }
            set { nameField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteProject : AbstractNamedRemoteEntity
    {
        private string descriptionField;
        private RemoteScheme issueSecuritySchemeField;
        private string keyField;
        private string leadField;
        private RemoteScheme notificationSchemeField;
        private RemotePermissionScheme permissionSchemeField;
        private string projectUrlField;
        private string urlField;

        public RemoteProject()
        {
        }

        public RemoteProject(Excel2JIRA.REST.Models.Project project)
        {
            descriptionField = project.description;
            keyField = project.key;
            leadField = project.lead.displayName;
            urlField = project.url;
            projectUrl = url;
            name = project.name;
            id = project.id;
        }

        [SoapElement(IsNullable = true)]
        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [SoapElement(IsNullable = true)]
        public RemoteScheme issueSecurityScheme
        {
            get { return issueSecuritySchemeField; }
            set { issueSecuritySchemeField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string key
        {
            get { return keyField; }
            set { keyField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string lead
        {
            get { return leadField; }
            set { leadField = value; }
        }

        [SoapElement(IsNullable = true)]
        public RemoteScheme notificationScheme
        {
            get { return notificationSchemeField; }
            set { notificationSchemeField = value; }
        }

        [SoapElement(IsNullable = true)]
        public RemotePermissionScheme permissionScheme
        {
            get { return permissionSchemeField; }
            set { permissionSchemeField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string projectUrl
        {
            get { return projectUrlField; }
            set { projectUrlField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string url
        {
            get { return urlField; }
            set { urlField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    [SoapInclude(typeof(RemotePermissionScheme))]
    public class RemoteScheme
    {
        private string descriptionField;
        private long? idField;
        private string nameField;
        private string typeField;

        public RemoteScheme()
        {
        }

        [SoapElement(IsNullable = true)]
        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [SoapElement(IsNullable = true)]
        public long? id
        {
            get { return idField; }
            set { idField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string type
        {
            get { return typeField; }
            set { typeField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemotePermissionScheme : RemoteScheme
    {
        private RemotePermissionMapping[] permissionMappingsField;

        public RemotePermissionScheme()
        {
        }

        [SoapElement(IsNullable = true)]
        public RemotePermissionMapping[] permissionMappings
        {
            get { return permissionMappingsField; }
            set { permissionMappingsField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemotePermissionMapping
    {
        private RemotePermission permissionField;
        private RemoteEntity[] remoteEntitiesField;

        public RemotePermissionMapping()
        {
        }

        [SoapElement(IsNullable = true)]
        public RemotePermission permission
        {
            get { return permissionField; }
            set { permissionField = value; }
        }

        [SoapElement(IsNullable = true)]
        public RemoteEntity[] remoteEntities
        {
            get { return remoteEntitiesField; }
            set { remoteEntitiesField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemotePermission
    {
        private string nameField;
        private long? permissionField;

        public RemotePermission()
        {
        }

        [SoapElement(IsNullable = true)]
        public string name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        [SoapElement(IsNullable = true)]
        public long? permission
        {
            get { return permissionField; }
            set { permissionField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteAttachment : AbstractRemoteEntity
    {
        private string authorField;
        private DateTime? createdField;
        private string filenameField;
        private long? filesizeField;
        private string mimetypeField;

        public RemoteAttachment()
        {
        }

        [SoapElement(IsNullable = true)]
        public string author
        {
            get { return authorField; }
            set { authorField = value; }
        }

        [SoapElement(IsNullable = true)]
        public DateTime? created
        {
            get { return createdField; }
            set { createdField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string filename
        {
            get { return filenameField; }
            set { filenameField = value; }
        }

        [SoapElement(IsNullable = true)]
        public long? filesize
        {
            get { return filesizeField; }
            set { filesizeField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string mimetype
        {
            get { return mimetypeField; }
            set { mimetypeField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteIssue : AbstractRemoteEntity
    {
        private RemoteVersion[] affectsVersionsField;
        private string assigneeField;
        private string[] attachmentNamesField;
        private RemoteComponent[] componentsField;
        private DateTime? createdField;
        private RemoteCustomFieldValue[] customFieldValuesField;
        private string descriptionField;
        private DateTime? duedateField;
        private string environmentField;
        private RemoteVersion[] fixVersionsField;
        private string keyField;
        private string priorityField;
        private string projectField;
        private string reporterField;
        private string resolutionField;
        private string statusField;
        private string summaryField;
        private string typeField;
        private DateTime? updatedField;
        private long? votesField;

        public RemoteIssue()
        {
        }

        public object this[string propertyName]
        {
            get { return GetType().GetProperty(propertyName).GetValue(this, null); }
            set { GetType().GetProperty(propertyName).SetValue(this, value, null); }
        }

        public Excel2JIRA.REST.Models.IssueFields fields { get; set; }

        public void mapFields()
        {
            summaryField = fields.summary;
            priority = fields.priority == null ? "" : fields.priority.id;
            project = fields.project == null ? "" : fields.project.key;
            reporter = fields.reporter == null ? "" : fields.reporter.name;
            assignee = fields.assignee == null ? "" : fields.assignee.name;
            status = fields.status == null ? "" : fields.status.id;
            type = fields.issuetype == null ? "" : fields.issuetype.id;
            description = fields.description;
            created = fields.created;
            duedate = fields.duedate;
            components = fields.components;
            affectsVersions = fields.versions;
            fixVersions = fields.fixVersions;
            environment = fields.environment;

            var names = new List<string>();
            if (fields.attachment != null)
            foreach (Excel2JIRA.REST.Models.Attachment attachment in fields.attachment)
            {
                if (attachment != null)
                {
                    names.Add(attachment.filename);
                }
            }
            attachmentNames = names.ToArray();
        }

        public void prepareToCreate()
        {
            fields = new Excel2JIRA.REST.Models.IssueFields();
            fields.summary = summaryField;
            fields.project = new Excel2JIRA.REST.Models.Project();
            fields.project.key = projectField;
            fields.issuetype = new RemoteIssueType();
            fields.issuetype.id = typeField;

            if (reporterField != null)
            {
                fields.reporter = new RemoteUser();
                fields.reporter.name = reporterField;
            }
            if (priority != null)
            {
                fields.priority = new RemotePriority();
                fields.priority.id = priority;
            }
            if (assignee != null)
            {
                fields.assignee = new RemoteUser();
                fields.assignee.name = assignee;
            }
            if (status != null)
            {
                fields.status = new RemoteStatus();
                fields.status.id = status;
            }
            if (description != null)
            {
                fields.description = description;
            }
            if (duedate.HasValue)
            {
                fields.duedate = duedate;
            }
            if (components != null)
            {
                fields.components = components;
            }
            if (affectsVersions != null)
            {
                fields.versions = affectsVersions;
            }
            if (fixVersions != null)
            {
                fields.fixVersions = fixVersions;
            }
            if (environment != null)
            {
                fields.environment = environment;
            }
        }

        [SoapElement(IsNullable = true)]
        public RemoteVersion[] affectsVersions
        {
            get { return affectsVersionsField; }
            set { affectsVersionsField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string assignee
        {
            get { return assigneeField; }
            set { assigneeField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string[] attachmentNames
        {
            get { return attachmentNamesField; }
            set { attachmentNamesField = value; }
        }

        [SoapElement(IsNullable = true)]
        public RemoteComponent[] components
        {
            get { return componentsField; }
            set { componentsField = value; }
        }

        [SoapElement(IsNullable = true)]
        public DateTime? created
        {
            get { return createdField; }
            set { createdField = value; }
        }

        [SoapElement(IsNullable = true)]
        public RemoteCustomFieldValue[] customFieldValues
        {
            get { return customFieldValuesField; }
            set { customFieldValuesField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [SoapElement(IsNullable = true)]
        public DateTime? duedate
        {
            get { return duedateField; }
            set { duedateField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string environment
        {
            get { return environmentField; }
            set { environmentField = value; }
        }

        [SoapElement(IsNullable = true)]
        public RemoteVersion[] fixVersions
        {
            get { return fixVersionsField; }
            set { fixVersionsField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string key
        {
            get { return keyField; }
            set { keyField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string priority
        {
            get { return priorityField; }
            set { priorityField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string project
        {
            get { return projectField; }
            set { projectField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string reporter
        {
            get { return reporterField; }
            set { reporterField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string resolution
        {
            get { return resolutionField; }
            set { resolutionField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string status
        {
            get { return statusField; }
            set { statusField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string summary
        {
            get { return summaryField; }
            set { summaryField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [SoapElement(IsNullable = true)]
        public DateTime? updated
        {
            get { return updatedField; }
            set { updatedField = value; }
        }

        [SoapElement(IsNullable = true)]
        public long? votes
        {
            get { return votesField; }
            set { votesField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteVersion : AbstractNamedRemoteEntity
    {
        private bool archivedField;
        private DateTime? releaseDateField;
        private bool releasedField;
        private long? sequenceField;

        public RemoteVersion()
        {
        }

        public bool archived
        {
            get { return archivedField; }
            set { archivedField = value; }
        }

        [SoapElement(IsNullable = true)]
        public DateTime? releaseDate
        {
            get { return releaseDateField; }
            set { releaseDateField = value; }
        }

        public bool released
        {
            get { return releasedField; }
            set { releasedField = value; }
        }

        [SoapElement(IsNullable = true)]
        public long? sequence
        {
            get { return sequenceField; }
            set { sequenceField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteComponent : AbstractNamedRemoteEntity
    {
        public RemoteComponent()
        {
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteCustomFieldValue
    {
        private string customfieldIdField;
        private string keyField;
        private string[] valuesField;

        public RemoteCustomFieldValue()
        {
        }

        [SoapElement(IsNullable = true)]
        public string customfieldId
        {
            get { return customfieldIdField; }
            set { customfieldIdField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string key
        {
            get { return keyField; }
            set { keyField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string[] values
        {
            get { return valuesField; }
            set { valuesField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.excel2jira.plugin.jira.example")]
    public class RemoteCustomField : AbstractNamedRemoteEntity
    {
        private RemoteOption[] optionsField;
        private string typeNameField;

        public RemoteCustomField()
        {
        }

        [SoapElement(IsNullable = true)]
        public RemoteOption[] options
        {
            get { return optionsField; }
            set { optionsField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string typeName
        {
            get { return typeNameField; }
            set { typeNameField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.excel2jira.plugin.jira.example")]
    public class RemoteOption : AbstractNamedRemoteEntity
    {
        private RemoteOption[] childOptionsField;

        public RemoteOption()
        {
        }

        [SoapElement(IsNullable = true)]
        public RemoteOption[] childOptions
        {
            get { return childOptionsField; }
            set { childOptionsField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteField : AbstractNamedRemoteEntity
    {
        public RemoteField()
        {
        }

        public bool custom { get; set; }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteFilter : AbstractNamedRemoteEntity
    {
        private string authorField;
        private string descriptionField;
        private string projectField;
        private string xmlField;

        public RemoteFilter()
        {
        }

        [SoapElement(IsNullable = true)]
        public string author
        {
            get { return authorField; }
            set { authorField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string project
        {
            get { return projectField; }
            set { projectField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string xml
        {
            get { return xmlField; }
            set { xmlField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    [SoapInclude(typeof(RemoteStatus))]
    [SoapInclude(typeof(RemoteIssueType))]
    [SoapInclude(typeof(RemoteResolution))]
    [SoapInclude(typeof(RemotePriority))]
    public abstract class AbstractRemoteConstant : AbstractNamedRemoteEntity
    {
        private string descriptionField;
        private string iconField;

        protected AbstractRemoteConstant()
        {
        }

        [SoapElement(IsNullable = true)]
        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string iconUrl
        {
            get { return iconField; }
            set { iconField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteStatus : AbstractRemoteConstant
    {
        public RemoteStatus()
        {
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteIssueType : AbstractRemoteConstant
    {
        private bool subTaskField;

        public RemoteIssueType()
        {
        }

        public bool subTask
        {
            get { return subTaskField; }
            set { subTaskField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteResolution : AbstractRemoteConstant
    {
        public RemoteResolution()
        {
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemotePriority : AbstractRemoteConstant
    {
        private string colorField;

        public RemotePriority()
        {
        }

        [SoapElement(IsNullable = true)]
        public string color
        {
            get { return colorField; }
            set { colorField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteSecurityLevel : AbstractNamedRemoteEntity
    {
        private string descriptionField;

        public RemoteSecurityLevel()
        {
        }

        [SoapElement(IsNullable = true)]
        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteNamedObject : AbstractNamedRemoteEntity
    {
        public RemoteNamedObject()
        {
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.1015")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "http://beans.soap.rpc.jira.atlassian.com")]
    public class RemoteFieldValue
    {
        private string idField;
        private string[] valuesField;

        public RemoteFieldValue()
        {
        }

        [SoapElement(IsNullable = true)]
        public string id
        {
            get { return idField; }
            set { idField = value; }
        }

        [SoapElement(IsNullable = true)]
        public string[] values
        {
            get { return valuesField; }
            set { valuesField = value; }
        }
    }
}
