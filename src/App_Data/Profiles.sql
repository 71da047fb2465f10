CREATE TABLE Profiles (
    UserCode TEXT NOT NULL,
    ProfileId INTEGER NOT NULL,
    ProfileName TEXT NOT NULL,
    TemplateName TEXT NOT NULL DEFAULT '-1',
    IsDefault INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (UserCode, ProfileId)
);
