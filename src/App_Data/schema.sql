CREATE TABLE url_info (
    url_descriptor nvarchar(200) NOT NULL,
    url_hyplerlink nvarchar(200) NOT NULL,
    date_modified nvarchar(20) NOT NULL
);

CREATE TABLE admin (
    admin_name nvarchar(50) NOT NULL,
    admin_password nvarchar(100) NOT NULL
);
